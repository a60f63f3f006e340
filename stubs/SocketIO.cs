// A stand-in for the Socket.IO client component and, through Emitted and Deliver, the game's
// server at its other end, which can't run here. JSONObject hands the JSON work on to
// System.Text.Json.Nodes.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOComponent : MonoBehaviour
    {
        /// <summary>Stand-in only, the server's end: the events the client sent, in order.</summary>
        public readonly List<SocketIOEvent> Emitted = new List<SocketIOEvent>();
        readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();

        public void On(string ev, Action<SocketIOEvent> callback)
        {
            if (!handlers.ContainsKey(ev)) handlers[ev] = new List<Action<SocketIOEvent>>();
            handlers[ev].Add(callback);
        }

        public void Emit(string ev)
        {
            Emit(ev, null);
        }

        public void Emit(string ev, JSONObject data)
        {
            Emitted.Add(new SocketIOEvent { name = ev, data = data });
        }

        /// <summary>Stand-in only, the server's end: sends ev with data to each handler for it.</summary>
        public void Deliver(string ev, JSONObject data)
        {
            foreach (Action<SocketIOEvent> handler in handlers.GetValueOrDefault(ev, new List<Action<SocketIOEvent>>()).ToArray())
            {
                Engine.Guard(() => handler(new SocketIOEvent { name = ev, data = data }));
            }
        }
    }

    public class SocketIOEvent
    {
        public string name;
        public JSONObject data;
    }

    public class JSONObject
    {
        readonly JsonNode node;

        public JSONObject() : this(new JsonObject())
        {
        }

        public JSONObject(string json) : this(JsonNode.Parse(json))
        {
        }

        JSONObject(JsonNode node)
        {
            this.node = node;
        }

        public JSONObject this[string key] => node[key] == null ? null : new JSONObject(node[key]);

        /// <summary>A number as float.</summary>
        public float f => node.GetValue<float>();

        public void AddField(string key, float value) => node[key] = value;
        public void AddField(string key, string value) => node[key] = value;
        public void AddField(string key, JSONObject value) => node[key] = value.node.DeepClone();

        /// <summary>Compact JSON text: a string comes back in its quotes.</summary>
        public override string ToString() => node.ToJsonString();
    }
}
