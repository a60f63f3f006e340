/*
 * Animates a remotely driven character. Move takes the input vector and speed settings as
 * arguments instead of reading the keyboard. It eases its own currentSpeed toward the walk or run
 * target and writes the same 0..0.5 walk / 0..1 run value to the Animator that FreeMovement
 * writes. It never moves the transform.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CharacterController))]
    public class NetworkFreeLocomotionController : MonoBehaviour
    {

        private float currentSpeed;

        private HashIDs hashIDs;
        private Animator animator;


        // Start is called before the first frame update
        private void Start()
        {

            animator = GetComponent<Animator>();
            hashIDs = GetComponent<HashIDs>();

        }

        // Update is called once per frame
        void Update()
        {


        }

        public void Move(Vector2 vector_data, bool isRunning, float runSpeed, float walkSpeed, float speedSmoothVelocity, float speedSmoothTime)
        {
            print(isRunning);

            print(vector_data);
            Vector2 inputDir = vector_data.normalized;

            float targetSpeed = ((isRunning) ? runSpeed : walkSpeed) * inputDir.magnitude;
            // SmoothDamp updates only this call's copy of speedSmoothVelocity, so the caller
            // supplies the starting velocity on every call.
            currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedSmoothVelocity, speedSmoothTime);

            // Only the walk branch is halved: walk maps to 0..0.5 and run to 0..1.
            float speed = (isRunning) ? (currentSpeed / runSpeed) : (currentSpeed / walkSpeed) * 0.5f;

            animator.SetFloat(hashIDs.freeLocomotion_State_MovementSpeed_Float, speed, speedSmoothTime, Time.deltaTime);
        }
    }
}
