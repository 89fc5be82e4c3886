// Stand-in for Android.Graphics.Drawables.AnimationDrawable (Mono.Android): runs or not; frames are not drawn.
namespace Android.Graphics.Drawables
{
    public class AnimationDrawable : Drawable
    {
        public virtual bool IsRunning { get; private set; }

        public virtual void Start()
        {
            IsRunning = true;
        }

        public virtual void Stop()
        {
            IsRunning = false;
        }
    }
}
