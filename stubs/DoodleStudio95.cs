// Stand-in for the Doodle Studio 95 animation asset: it keeps and prints the animation it would play.
using System;
using UnityEngine;

namespace DoodleStudio95
{
    public class DoodleAnimationFile : UnityEngine.Object { }

    public class DoodleAnimator : Behaviour
    {
        public DoodleAnimationFile current;

        public void ChangeAnimation(DoodleAnimationFile file)
        {
            current = file;
            Console.WriteLine($"[animation] {gameObject.name}: {file?.name}");
        }
    }
}
