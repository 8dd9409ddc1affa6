// Stands in for CnControls (SimpleJoystick, CnInputManager): the host holds the stick in a direction and releases it.
using UnityEngine;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour
    {
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";

        [System.NonSerialized] bool held;
        [System.NonSerialized] Vector2 direction;

        // Held only while the stick is active and enabled.
        public bool IsHeld { get { return held && isActiveAndEnabled; } }
        // Unit vector of the hold (zero when not held).
        public Vector2 Direction { get { return IsHeld ? direction : new Vector2(0f, 0f); } }

        // The player's finger on the stick; ignored by an inactive or disabled stick (no pointer events reach it).
        public void Hold(Vector2 dir)
        {
            if (!isActiveAndEnabled) return;
            float m = (float)System.Math.Sqrt(dir.x * dir.x + dir.y * dir.y);
            direction = m > 1e-5f ? new Vector2(dir.x / m, dir.y / m) : new Vector2(0f, 0f);
            held = true;
        }

        public void Release()
        {
            held = false;
            direction = new Vector2(0f, 0f);
        }

        // A stick switched off loses the finger: holding again needs a new Hold, as a new touch would.
        void OnDisable() { Release(); }
    }

    public static class CnInputManager
    {
        // The axis value of the held enabled sticks that feed this axis (sum clamped to [-1, 1]); 0 when none.
        public static float GetAxis(string axisName)
        {
            float v = 0f;
            foreach (var s in EngineHost.FindAll<SimpleJoystick>())
            {
                if (!s.IsHeld) continue;
                if (s.HorizontalAxisName == axisName) v += s.Direction.x;
                if (s.VerticalAxisName == axisName) v += s.Direction.y;
            }
            return System.Math.Clamp(v, -1f, 1f);
        }
    }
}
