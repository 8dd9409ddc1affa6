/*
 * Gives a static entry point that forwards JSON text to JSONNode.Parse and returns the parsed
 * node.
 */
using UnityEngine;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
