/*
 * Moves a CharacterController from the keyboard axes every frame. The character turns toward the
 * input direction relative to the main camera, and its forward speed eases toward a walk or run
 * target. Move builds gravity into a vertical velocity that Jump can overwrite, then writes a
 * normalised speed to the Animator using a hash from a HashIDs component on the same object.
 * GetModifiedSmoothTime makes every smoothing time longer while airborne, so turning and speed
 * changes respond more slowly in the air.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CharacterController))]
    public class FreeMovement : MonoBehaviour
    {
        //speeds
        public float walkSpeed;
        public float runSpeed;

        //gravity
        public float gravity;

        //rotation
        public float turnSmoothTime;
        private float turnSmoothVelocity;

        //current speed
        private float currentSpeed;
        public float speedSmoothTime;
        private float speedSmoothVelocity;

        //velocityY
        private float velocityY;

        //jump stuff
        private float jumpHeight;

        //Ajusting To Less Control In The Air Percent
        public float airControllerpercent;

        //Animator HashID Refference
        private HashIDs hashIDs;

        //Private References To Components On This Object That We Dont Want to Assign In Inspector
        private Animator animator;
        private Transform cameraT;
        private CharacterController controller;

        // Start is called before the first frame update
        void Start()
        {
            // Start replaces whatever the Inspector held with these fixed values, so Inspector
            // edits to these fields are lost when play begins.
            walkSpeed = 2f;
            runSpeed = 6f;
            gravity = -12f;
            turnSmoothTime = 0.2f;
            speedSmoothTime = 0.01f;

            jumpHeight = 1f;

            airControllerpercent = 0.9f;

            hashIDs = GetComponent<HashIDs>();

            animator = GetComponent<Animator>();
            // Gives Animator layer index 1 full weight.
            animator.SetLayerWeight(1, 1f);

            cameraT = Camera.main.transform;
            controller = GetComponent<CharacterController>();
        }

        // Update is called once per frame
        void Update()
        {
            Move();

            if (Input.GetKey(KeyCode.Space))
            {
                // Jump runs after Move, so the velocity it sets is first used by the next frame's
                // Move. That Move builds its velocity before the grounded check clears velocityY.
                Jump();
            }
        }

        void Jump()
        {
            if (controller.isGrounded)
            {
                // v = sqrt(-2·g·h) is the launch speed that just reaches height h under gravity g.
                // With g = -12 and h = 1 that is sqrt(24), about 4.9. gravity must stay negative
                // for the square root to be real.
                float jumpVelocity = Mathf.Sqrt(-2 * gravity * jumpHeight);
                velocityY = jumpVelocity;
            }
        }

        void Move()
        {

            //update the animator parameter with correct speed value.

            Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

            Vector2 inputDir = input.normalized;

            if (inputDir != Vector2.zero)
            {

                // Atan2(x, y) measures the angle from the forward axis: input (0,1) gives 0° and
                // (1,0) gives 90°. Adding the camera's yaw makes forward mean the way the camera
                // faces.
                float targetRotation = Mathf.Atan2(inputDir.x, inputDir.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y;
                transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, GetModifiedSmoothTime(turnSmoothTime));
            }

            bool isRunning = Input.GetKey(KeyCode.LeftShift);
            // The input was normalised, so diagonal movement is no faster than straight movement.
            // With no input the target speed is 0.
            float targetSpeed = ((isRunning) ? runSpeed : walkSpeed) * inputDir.magnitude;
            currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedSmoothVelocity, GetModifiedSmoothTime(speedSmoothTime));

            // velocityY is reset after this frame's velocity has been built. A grounded character
            // still moves down by one frame of gravity, which keeps the controller pressed onto
            // the ground.
            velocityY += Time.deltaTime * gravity;
            Vector3 velocity = transform.forward * currentSpeed + Vector3.up * velocityY;

            if (controller.isGrounded)
            {
                velocityY = 0;
            }

            controller.Move(velocity * Time.deltaTime);

            // Only the walk branch is scaled by 0.5. A full walk gives 2/2·0.5 = 0.5 and a full
            // run gives 6/6 = 1, so walk fills 0..0.5 and run fills 0..1.
            float speed = (isRunning) ? (currentSpeed / runSpeed) : (currentSpeed / walkSpeed) * 0.5f;

            // This SetFloat overload eases the Animator parameter toward speed over
            // speedSmoothTime seconds instead of setting it at once.
            animator.SetFloat(hashIDs.freeLocomotion_State_MovementSpeed_Float, speed, speedSmoothTime, Time.deltaTime);
        }

        private float GetModifiedSmoothTime(float smoothTime)
        {
            if (controller.isGrounded)
            {
                return smoothTime;
            }

            if (airControllerpercent == 0)
            {
                // With zero air control the smoothing time becomes huge, so SmoothDamp barely
                // changes the angle or speed until the character lands.
                return float.MaxValue;

            }
            else
            {
                // With 0.9, a 0.2 s turn time becomes about 0.222 s in the air. Smaller
                // percentages slow the response further.
                return smoothTime / airControllerpercent;
            }
        }
    }
}
