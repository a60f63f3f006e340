using UnityEngine;
using SocketIO;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// Sends this player's transform each frame, in the shape PlayerTransformReceiver reads, for the
    /// server to pass on to the other players. Remote copies have no socket and send nothing.
    /// </summary>
    public class LocalPlayer : MonoBehaviour
    {
        private SocketIOComponent Socket;
        private string ID;

        public void SetLocalPlayerSocketConnection(SocketIOComponent Socket)
        {
            this.Socket = Socket;
        }

        public void SetNetworkID(string ID)
        {
            this.ID = ID;
        }

        void Update()
        {
            if (Socket == null)
            {
                return;
            }

            JSONObject transformData = new JSONObject();
            transformData.AddField("positionX", transform.position.x);
            transformData.AddField("positionY", transform.position.y);
            transformData.AddField("positionZ", transform.position.z);
            transformData.AddField("rotationX", transform.eulerAngles.x);
            transformData.AddField("rotationY", transform.eulerAngles.y);
            transformData.AddField("rotationZ", transform.eulerAngles.z);

            JSONObject data = new JSONObject();
            data.AddField("GlobalPlayerID_Data", ID);
            data.AddField("GlobalPlayerTranform_Data", transformData);
            Socket.Emit("Client|TransformEmission", data);
        }
    }
}
