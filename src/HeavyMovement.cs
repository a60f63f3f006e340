/*
 * Reads WASD, the raw input axes and the right mouse button each frame. It turns the character
 * relative to the main camera and drives the Animator's Vertical and Horizontal floats and its
 * isInCombat and isShieldUp bools; it never changes the transform's position. The four Jog flags
 * record which keys were accepted and block conflicting ones. Because the checks run in a fixed
 * order, some read this frame's flags and some read the previous frame's.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    [DisallowMultipleComponent]
    public class HeavyMovement : MonoBehaviour
    {

        public float turnSmoothTime = 0.2f;
        public float speedSmoothTime = 0.1f;

        private Animator animator;
        private Transform cameraT;

        private float turnSmoothVelocity;

        private bool JogBack;
        private bool JogForward;
        private bool JogLeft;
        private bool JogRight;

        private bool inCombatMode;

        private void Awake()
        {
            JogBack = false;
            JogForward = false;
            JogLeft = false;
            JogRight = false;
            // inCombatMode is set true here and nothing in this class changes it afterwards.
            inCombatMode = true;
        }

        void Start()
        {
            cameraT = Camera.main.transform;
       
            animator = GetComponent<Animator>();
            animator.SetBool("isInCombat", true);
        }

        void Update()
        { 
            Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            Vector2 inputDir = input.normalized;

            #region Locomotion
            // JogForward is still last frame's value here, because the W check comes after this
            // one.
            if (Input.GetKey(KeyCode.S) && !JogForward)
            {

                if (inputDir != Vector2.zero)
                {
                    // Atan2(x·0.5, 0) is +90° for any positive x, -90° for any negative x and 0
                    // for x of 0. Multiplying by -0.2 gives -18° or +18°, so the character yaws
                    // only 18° off the camera heading, to the side opposite the one pressed.
                    float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
                    transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
                }


                JogBack = true;
            }

            else
            {
                JogBack = false;
            }

            // W also needs non-zero input, and it reads the JogBack value set just above. It is
            // therefore refused in any frame where S was accepted.
            if (Input.GetKey(KeyCode.W) && !JogBack && inputDir != Vector2.zero)
            {
                float targetRotation = Mathf.Atan2(inputDir.x, inputDir.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y;
                transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);

                JogForward = true;
            }

            else
            { 
                JogForward = false;
            }

            if (JogForward || JogBack)
            {
                // Uses the raw, unnormalised vertical axis, not inputDir.
                animator.SetFloat("Vertical", input.y);

            }
            else if (!JogForward || !JogBack)
            {
                animator.SetFloat("Vertical", 0);
            }


            // A reads JogRight from the previous frame, while D below reads the JogLeft just set.
            // When both are held, A is taken unless D was already active. Neither is accepted
            // while a vertical jog is active.
            if (Input.GetKey(KeyCode.A) && !JogRight && !JogForward && !JogBack)
            {

                if (inputDir != Vector2.zero)
                {
                    // Same 18° formula as the S branch.
                    float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
                    transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
                }

                JogLeft = true;
            }

            else
            {
                JogLeft = false;
            }

            if (Input.GetKey(KeyCode.D) && !JogLeft && !JogForward && !JogBack)
            {
                if (inputDir != Vector2.zero)
                {
                    float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
                    transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
                }

                JogRight = true;
            }

            else
            {
                JogRight = false;
            }

            if (JogLeft || JogRight)
            {
                // Uses the raw, unnormalised horizontal axis.
                animator.SetFloat("Horizontal", input.x);
            }
            else if (!JogLeft || !JogRight)
            {
                animator.SetFloat("Horizontal", 0);
            }
            #endregion

            // GetMouseButtonDown and GetMouseButtonUp are true only on the frame the button
            // changes, so the shield bool follows press and release edges, not the held state.
            if(Input.GetMouseButtonDown(1) && inCombatMode)
            {
                animator.SetBool("isShieldUp", true);
            }

            else if (Input.GetMouseButtonUp(1) || !inCombatMode)
            {
                animator.SetBool("isShieldUp", false);
            }
        }
    }
}
