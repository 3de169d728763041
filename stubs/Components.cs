// Stand-in for Unity's 2D physics, camera, animation, sound and sprite components.
using System;
using System.Linq;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public virtual bool OverlapPoint(Vector2 point) => false;

        internal bool Overlaps(Collider2D other) => other is TilemapCollider2D ? other.Overlap(this) : Overlap(other);
        internal virtual bool Overlap(Collider2D other) => false;
    }

    /// <summary>A box of size centred on the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override bool OverlapPoint(Vector2 point) =>
            Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;

        internal override bool Overlap(Collider2D other) => other is BoxCollider2D box
            && Math.Abs(box.transform.position.x - transform.position.x) < (size.x + box.size.x) / 2
            && Math.Abs(box.transform.position.y - transform.position.y) < (size.y + box.size.y) / 2;
    }

    public class Grid : Component { }

    /// <summary>No renderer: the screen lies over the world one to one.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Active.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>Prints the trigger that would start an animation.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Console.WriteLine($"[animation] {gameObject.name}: {name}");
    }

    /// <summary>Prints the clip that would be heard.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[sound] {gameObject.name}: {clip?.name} at pitch {pitch:0.00}");
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public bool flipY;
        public int sortingOrder;
        public bool enabled = true;
    }
}
