// Stand-in for Unity's scene objects: named blank placeholders, no art. Each visible change (an
// object shown or hidden, a sprite set on a renderer, a position set) prints one line.
namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Sprite : Object
    {
    }

    public class GameObject : Object
    {
        public bool activeSelf;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Print(name + (value ? " shown" : " hidden"));
        }
    }

    public class SpriteRenderer : Object
    {
        private Sprite shown;

        public Sprite sprite
        {
            get { return shown; }
            set
            {
                shown = value;
                Engine.Print(name + " shows " + value.name);
            }
        }
    }

    public class Transform : Object
    {
        private Vector3 place;

        public Vector3 position
        {
            get { return place; }
            set
            {
                place = value;
                Engine.Print($"{name} at ({value.x:0.00}, {value.y:0.00}, {value.z:0.00})");
            }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
