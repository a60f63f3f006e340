/*
 * Awake, Update and Move are virtual and the state is protected, so a derived class can replace
 * any step. Each frame Move adds gravity from Physics.gravity.y into velocityY, adds any external
 * impact, and moves the CharacterController. AddForce stacks impulses into currentImpact, and Move
 * decays them toward zero.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(CharacterController))]
    public class HeavyMovementManager : MonoBehaviour
    {

        protected CharacterController characterController;

        [SerializeField]
        protected float movementSpeed;

        [SerializeField]
        protected float mass = 1;
        [SerializeField]
        protected float damping = 5;
        [SerializeField]
        protected float jumpForce;

        private readonly float gravity = Physics.gravity.y;
        protected float velocityY;
        protected Vector3 currentImpact;

        protected virtual void Awake()
        {
            characterController = GetComponent<CharacterController>();
        }

        protected virtual void Update()
        {
            Move();
        }

        protected virtual void Move()
        {
            Vector3 inputDir = Vector3.zero.normalized;
            inputDir = transform.TransformDirection(inputDir);
            velocityY += Time.deltaTime * gravity;
            Vector3 velocity = inputDir * movementSpeed + Vector3.up * velocityY;

            if (characterController.isGrounded)
            {
                velocityY = 0;
            }

            // An impact of magnitude 0.2 or less is not applied, though it keeps decaying below.
            if (currentImpact.magnitude > 0.2f)
            {
                velocity += currentImpact;
            }

            characterController.Move(velocity * Time.deltaTime);

            // Lerp by damping·dt removes that fraction each frame. With damping 5 at 60 fps that
            // is about 8% per frame.
            currentImpact = Vector3.Lerp(currentImpact, Vector3.zero, damping * Time.deltaTime);
        }
        public void AddForce(Vector3 direction, float magnitude)
        {
            // The direction is normalised, so only magnitude/mass sets the strength.
            // AddForce(Vector3.up, 10) with mass 1 adds 10 units/s upward. mass must be non-zero.
            currentImpact += direction.normalized * magnitude / mass;
        }

        protected void ResetImpact()
        {
            currentImpact = Vector3.zero;
        }
    }
}
