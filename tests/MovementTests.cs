/*
 * Checks each movement component on its own, on the bare character that Frames.Character builds,
 * with the engine reset before every test. Input comes from keys held for whole 1/60 s frames.
 * Results are read from the transform and from Animator parameters such as MovementSpeed, Vertical
 * and Horizontal. The force tests and the network locomotion test call AddForce and Move directly,
 * outside key input.
 */
using UnityEngine;
using Xunit;

namespace _CalnoNex_NeverRage.Tests
{
    public class MovementTests
    {
        public MovementTests()
        {
            Engine.Reset();
        }

        [Fact]
        public void FreeMovementWalksRunsTurnsAndJumps()
        {
            GameObject character = Frames.Character();
            character.AddComponent<FreeMovement>();
            Animator animator = character.GetComponent<Animator>();

            Frames.Hold(30, KeyCode.W);
            // Walking settles MovementSpeed at 0.5 and running at 1, the same values the network
            // controller test expects.
            Assert.Equal(0.5f, animator.GetFloat("MovementSpeed"), 0.01f);
            Assert.True(character.transform.position.z > 0.5f);
            Frames.Hold(30, KeyCode.W, KeyCode.LeftShift);
            Assert.Equal(1f, animator.GetFloat("MovementSpeed"), 0.01f);
            Frames.Hold(60, KeyCode.D);
            // Holding D for one second must turn the character to face yaw 90, within half a
            // degree.
            Assert.Equal(90f, character.transform.eulerAngles.y, 0.5f);
            Frames.Hold(2, KeyCode.Space);
            Assert.True(character.transform.position.y > 0);
        }

        [Fact]
        public void HeavyMovementFollowsKeysWithItsExclusions()
        {
            GameObject character = Frames.Character();
            character.AddComponent<HeavyMovement>();
            Animator animator = character.GetComponent<Animator>();

            Frames.Hold(1, KeyCode.W);
            // A movement key puts the animator in combat, and W sets Vertical to 1.
            Assert.True(animator.GetBool("isInCombat"));
            Assert.Equal(1f, animator.GetFloat("Vertical"));
            // S right after W is ignored for a frame, then jogs back.
            Frames.Hold(1, KeyCode.S);
            Assert.Equal(0f, animator.GetFloat("Vertical"));
            Frames.Hold(1, KeyCode.S);
            Assert.Equal(-1f, animator.GetFloat("Vertical"));
            // Strafing is blocked while jogging forward.
            Frames.Hold(1, KeyCode.W, KeyCode.D);
            Assert.Equal(0f, animator.GetFloat("Horizontal"));
            Frames.Hold(1, KeyCode.D);
            Assert.Equal(1f, animator.GetFloat("Horizontal"));

            // The shield is up only while the right mouse button is held, and one frame without it
            // lowers it.
            Frames.Hold(2, KeyCode.Mouse1);
            Assert.True(animator.GetBool("isShieldUp"));
            Frames.Hold(1);
            Assert.False(animator.GetBool("isShieldUp"));
        }

        /// <summary>
        /// Sets mass to 2 in the constructor, before the component runs any frame.
        /// </summary>
        class HeavyMover : HeavyMovementManager
        {
            public HeavyMover()
            {
                mass = 2;
            }
        }

        [Fact]
        public void AddForcePushesByMagnitudeOverMassAndDecays()
        {
            HeavyMover mover = Frames.Character().AddComponent<HeavyMover>();

            // Magnitude 10 over mass 2 gives 5 units per second, so one 1/60 s frame moves 5/60
            // along x. The length 3 of the vector does not enter the result, so only its direction
            // is used.
            mover.AddForce(new Vector3(3, 0, 0), 10);
            Frames.Hold(1);
            float first = mover.transform.position.x;
            Assert.Equal(5f / 60, first, 0.0001f);
            Frames.Hold(1);
            // The second frame must still move at least 0.01, but less than 95 percent of the
            // first step, so the push decays.
            Assert.InRange(mover.transform.position.x - first, 0.01f, first * 0.95f);
        }

        [Fact]
        public void AddForceOfPointTwoOrLessDoesNotMove()
        {
            HeavyMovementManager mover = Frames.Character().AddComponent<HeavyMovementManager>();

            // A magnitude of 0.2 must leave the character unmoved across five frames.
            mover.AddForce(new Vector3(1, 0, 0), 0.2f);
            Frames.Hold(5);
            Assert.Equal(0f, mover.transform.position.x);
        }

        [Fact]
        public void NetworkFreeLocomotionTakesTheDataBaseValues()
        {
            NetworkFreeLocomotionController controller = Frames.Character().AddComponent<NetworkFreeLocomotionController>();
            Animator animator = controller.GetComponent<Animator>();
            DataBase data = ScriptableObject.CreateInstance<DataBase>();
            data.vector_data = new Vector2(0, 1);
            data.runSpeed = 6;
            data.walkSpeed = 2;
            // A very short smoothing time lets twenty direct Move calls settle the speed.
            // speedSmoothVelocity is passed by value, so the asset's copy never changes.
            data.speedSmoothTime = 0.01f;
            // A frame runs first, so the component has started before Move is called directly.
            Frames.Hold(1);

            for (int i = 0; i < 20; i++)
            {
                controller.Move(data.vector_data, true, data.runSpeed, data.walkSpeed, data.speedSmoothVelocity, data.speedSmoothTime);
            }
            Assert.Equal(1f, animator.GetFloat("MovementSpeed"), 0.01f);
            for (int i = 0; i < 20; i++)
            {
                controller.Move(data.vector_data, false, data.runSpeed, data.walkSpeed, data.speedSmoothVelocity, data.speedSmoothTime);
            }
            Assert.Equal(0.5f, animator.GetFloat("MovementSpeed"), 0.01f);
        }

        [Fact]
        public void LocalPlayerMovementWithoutAClientDisablesItself()
        {
            LocalPlayerMovementController movement = Frames.Character().AddComponent<LocalPlayerMovementController>();

            // With no local client, the controller turns itself off, and holding W for ten frames
            // moves nothing.
            Frames.Hold(10, KeyCode.W);
            Assert.False(movement.enabled);
            Assert.Equal(0f, movement.transform.position.z);
        }
    }
}
