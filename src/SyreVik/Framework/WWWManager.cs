using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SimpleJson;

namespace SyreVik.Framework
{
    /// <summary>
    /// Calls the game server: POSTs the parameters as JSON to ServerAddress plus the method name
    /// and hands the JSON answer, or the error, to the callback.
    /// </summary>
    public class WWWManager : GameFramework
    {
        /// <summary>
        /// The server's base address, ending with '/'.
        /// </summary>
        public static string ServerAddress = "http://127.0.0.1:5123/";

        /// <summary>
        /// Starts the request; inCallback gets (null, answer) or (error, null).
        /// </summary>
        public void Request(string inMethod, JsonObject inParameters, Action<WWWError, JsonObject> inCallback)
        {
            StartCoroutine(DoRequest(inMethod, inParameters, inCallback));
        }

        /// <summary>
        /// Posts the request, waits for the answer and calls inCallback with it.
        /// </summary>
        private IEnumerator DoRequest(string inMethod, JsonObject inParameters, Action<WWWError, JsonObject> inCallback)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = "application/json";
            byte[] body = Encoding.UTF8.GetBytes(SimpleJson.SimpleJson.SerializeObject(inParameters));
            WWW www = new WWW(ServerAddress + inMethod, body, headers);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("Request " + inMethod + " failed: " + www.error);
                inCallback(new WWWError(), null);
            }
            else
            {
                inCallback(null, SimpleJson.SimpleJson.DeserializeObject(www.text) as JsonObject);
            }
        }
    }
}
