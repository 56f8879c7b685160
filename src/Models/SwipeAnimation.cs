/*
 * Base class giving list items an AnimationOnStart flag that starts false.
 */
namespace RalleLia.Models
{
    public class SwipeAnimation
    {
        public SwipeAnimation()
        {
            AnimationOnStart = false;
        }

        public bool AnimationOnStart { get; set; }
    }
}
