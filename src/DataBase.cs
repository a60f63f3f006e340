/*
 * Holds plain data and no logic: public serialized fields for an account, a transform, two-axis
 * input, speeds, one int per mouse button and key, and three movement flags. Because it is a
 * ScriptableObject, every component that references the same asset reads and writes that one
 * shared instance. Six fields (vector_data, isRunning, runSpeed, walkSpeed, speedSmoothVelocity,
 * speedSmoothTime) have the same names and types as the parameters of
 * NetworkFreeLocomotionController.Move.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// Adds a Template/DataBase entry to the Unity Create menu. Each new asset starts with every
    /// field at its default: zero, false, null or a zero vector. Values written during play mode in
    /// the Editor stay in the asset after play stops.
    /// </summary>
    [CreateAssetMenu(fileName = "DataBase", menuName = "Template/DataBase")]
    public class DataBase : ScriptableObject
    {
        public float deltaTime;
        public string ID;
        public string Name;
        public string Email;
        public string Password;
        public Vector2 vector_data;
        /// <summary>
        /// Position and rotation are stored as separate floats, one per axis, not as Vector3
        /// values.
        /// </summary>
        public float positionx;
        public float positiony;
        public float positionz;
        public float rotationx;
        public float rotationy;
        public float rotationz;
        /// <summary>
        /// Each two-axis value is stored twice, once as a Vector2 pair and once as separate floats,
        /// in raw and non-raw forms. Nothing here keeps the pair and the floats in step.
        /// </summary>
        public Vector2 horizontalvertical;
        public Vector2 rawhorizontalvertical;
        public float horizontal;
        public float rawhorizontal;
        public float vertical;
        public float rawvertical;
        public float maxHealth;
        public float runSpeed;
        public float walkSpeed;

        //mouse
        public int RightMousePress;
        public int LeftMousePress;

        //special keys
        public int None_key;
        public int Backspace_key;
        public int Delete_key;
        public int Tab_key;
        public int Clear_key;
        public int Return_key;
        public int Pause_key;
        public int Escape_key;
        public int Space_key;
        public int UpArrow_key;
        public int DownArrow_key;
        public int RightArrow_key;
        public int LeftArrow_key;
        public int Insert_key;
        public int Pipe_key;
        public int Tilde_key;
        public int CapsLock_key;
        public int RightShift_key;
        public int LeftShift_key;
        public int RightControl_key;
        public int LeftControl_key;
        public int RightAlt_key;
        public int LeftAlt_key;
        public int F1_key;
        public int F2_key;
        public int F3_key;
        public int F4_key;
        public int F5_key;
        public int F6_key;
        public int F7_key;
        public int F8_key;
        public int F9_key;
        public int F10_key;
        public int F11_key;
        public int F12_key;
        public int F13_key;
        public int F14_key;
        public int F15_key;
        public int PageUp_key;
        public int PageDown_key;
        public int Exclaim_symbol_key;

        //alpha
        public int Alpha0_key;
        /// <summary>
        /// One int per key. The class gives the values no meaning, so the code that writes them
        /// decides what each number signifies.
        /// </summary>
        public int Alpha1_key;
        public int Alpha2_key;
        public int Alpha3_key;
        public int Alpha4_key;
        public int Alpha5_key;
        public int Alpha6_key;
        public int Alpha7_key;
        public int Alpha8_key;
        public int Alpha9_key;

        //alphabet
        public int A_key;
        public int B_key;
        public int C_key;
        public int D_key;
        public int E_key;
        public int F_key;
        public int G_key;
        public int H_key;
        public int I_key;
        public int J_key;
        public int K_key;
        public int L_key;
        public int M_key;
        public int N_key;
        public int O_key;
        public int P_key;
        public int Q_key;
        public int R_key;
        public int S_key;
        public int T_key;
        public int U_key;
        public int V_key;
        public int W_key;
        public int X_key;
        public int Y_key;
        public int Z_key;

        /// <summary>
        /// These have the same types as the ref velocity and smooth time that Mathf.SmoothDamp
        /// takes.
        /// </summary>
        public float speedSmoothVelocity;
        public float speedSmoothTime;

        public bool isWalking;
        public bool isRunning;
        public bool isShielding;

    }

}
