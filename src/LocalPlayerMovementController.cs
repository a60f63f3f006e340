/*
 * Moves the local player with camera-relative walk, run, gravity and jump, using the same method
 * as FreeMovement but with no Animator updates. It steps from FixedUpdate and runs only when a
 * local client instance exists. After each move, currentSpeed is replaced with the controller's
 * measured horizontal speed.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class LocalPlayerMovementController : MonoBehaviour
    {

        //Movement
        public float walkSpeed;
        public float runSpeed;

        //Gravity
        public float gravity;

        //TurnSmoothTime
        public float turnSmoothTime;
        private float turnSmoothVelocity;

        //Speed
        private float currentSpeed;
        public float speedSmoothTime;
        private float speedSmoothVelocity;

        //VelocityY
        private float velocityY;

        //Jump
        private float jumpHeight;

        //controller
        public float airControllerpercent;

        //referance check for this components parent
        private Animator animator;
        private Transform cameraT;
        private CharacterController controller;


        // Start is called before the first frame update
        void Start()
        {

            // A disabled component gets no FixedUpdate calls, so without a client the references
            // set below are never needed.
            if (Client.LocalClientInstance == null) {
                this.enabled = false;
                return;
            }

            // These values replace whatever the Inspector held.
            walkSpeed = 2f;
            runSpeed = 6f;
            gravity = -12f;
            turnSmoothTime = 0.2f;
            speedSmoothTime = 0.01f;

            jumpHeight = 1f;

            airControllerpercent = 0.9f;

            animator = GetComponent<Animator>();
            cameraT = Camera.main.transform;
            controller = GetComponent<CharacterController>();
        }

        void FixedUpdate()
        {
             // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so every movement
             // step uses the same dt.
             Move();

            if (Input.GetKey(KeyCode.Space))
            {
                Jump();
            }
        }

        void Jump()
        {
            if (controller.isGrounded)
            {
                // sqrt(-2·(-12)·1) = sqrt(24), about 4.9 units/s upward. gravity must be negative.
                float jumpVelocity = Mathf.Sqrt(-2 * gravity * jumpHeight);
                velocityY = jumpVelocity;
            }
        }

        void Move()
        {

            Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

            Vector2 inputDir = input.normalized;

            if (inputDir != Vector2.zero)
            {
                float targetRotation = Mathf.Atan2(inputDir.x, inputDir.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y;
                transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, GetModifiedSmoothTime(turnSmoothTime));
            }

            // Input is normalised, so diagonals are not faster. Left Shift selects runSpeed.
            float targetSpeed = ((Input.GetKey(KeyCode.LeftShift)) ? runSpeed : walkSpeed) * inputDir.magnitude;
            currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedSmoothVelocity, GetModifiedSmoothTime(speedSmoothTime));

            velocityY += Time.deltaTime * gravity;
            Vector3 velocity = transform.forward * currentSpeed + Vector3.up * velocityY;

            if (controller.isGrounded)
            {
                velocityY = 0;
            }

            controller.Move(velocity * Time.deltaTime);
            // Because currentSpeed becomes the measured horizontal speed, a character stopped by a
            // wall starts its next SmoothDamp from about 0, not from the requested speed.
            currentSpeed = new Vector2(controller.velocity.x, controller.velocity.z).magnitude;

        }

        private float GetModifiedSmoothTime(float smoothTime)
        {
            if (controller.isGrounded)
            {
                return smoothTime;
            }

            if (airControllerpercent == 0)
            {
                // With zero air control the smoothing time is huge, so turning and speed barely
                // change while airborne.
                return float.MaxValue;

            }
            else
            {
                return smoothTime / airControllerpercent;
            }
        }
    }
}
