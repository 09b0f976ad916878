// Stand-in for the DragonBones armature component (not served): its animation remembers what
// plays; Stop ends it. Not the package's code; written from the game's calls.
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        public Animation animation = new Animation();
    }

    public class Animation
    {
        public string lastAnimationName { get; private set; }
        public bool isPlaying { get; private set; }

        public void Play(string animationName)
        {
            lastAnimationName = animationName;
            isPlaying = true;
        }

        // A null name stops whatever plays.
        public void Stop(string animationName)
        {
            if (animationName == null || animationName == lastAnimationName)
                isPlaying = false;
        }
    }
}
