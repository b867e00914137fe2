// Stand-in for Unity's screen, camera, input and renderers. The screen is 1080x1920 pixels, origin
// bottom left; the camera projects orthographically; Input holds what the host sets. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            // Fixed at 1080 by 1920, whereas Unity reports the actual size of the window or
            // display.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            // Only the camera's position is used; Unity also applies the camera's rotation.
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                center.y + (position.y - Screen.height / 2f) * unitsPerPixel, center.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Unity takes the ray's direction from the camera's facing, but here the direction is
            // always +z.
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
        }
    }

    public enum KeyCode
    {
        A = 97,
        D = 100,
        S = 115,
        W = 119
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<int> heldMouseButtons = new HashSet<int>();

        /// <summary>
        /// The keys pressed and released this frame; emptied at its end.
        /// </summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button)
        {
            return heldMouseButtons.Contains(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        private readonly List<Vector3> positions = new List<Vector3>();
        public float startWidth;
        public float endWidth;
        public Color startColor;
        public Color endColor;
        public int numCornerVertices;
        public int numCapVertices;
        public bool loop;
        public bool useWorldSpace = true;
        public bool generateLightingData;

        public int positionCount
        {
            get { return positions.Count; }
            set
            {
                while (positions.Count < value)
                {
                    positions.Add(Vector3.zero);
                }
                positions.RemoveRange(value, positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}
