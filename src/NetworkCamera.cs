using UnityEngine;


namespace _CalnoNex_NeverRage
{
    public class NetworkCamera : MonoBehaviour
    {

        /// <summary>
        /// The last enabled instance overwrites this reference.
        /// </summary>
        static public GameObject NetworkCameraInstance;

        private void OnEnable()
        {
            NetworkCameraInstance = this.gameObject;
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

    }

}
