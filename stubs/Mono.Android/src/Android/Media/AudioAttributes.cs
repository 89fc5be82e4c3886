// Stand-in for Android.Media.AudioAttributes (Mono.Android).
namespace Android.Media
{
    public sealed class AudioAttributes : Java.Lang.Object
    {
        AudioAttributes(AudioUsageKind usage, AudioContentType contentType)
        {
            Usage = usage;
            ContentType = contentType;
        }

        /// <summary>
        /// Usage and ContentType are internal here, whereas Mono.Android exposes them as public
        /// properties.
        /// </summary>
        internal AudioUsageKind Usage { get; }

        internal AudioContentType ContentType { get; }

        public class Builder : Java.Lang.Object
        {
            AudioUsageKind usage;
            AudioContentType contentType;

            public virtual Builder SetUsage(AudioUsageKind usage)
            {
                this.usage = usage;
                return this;
            }

            public virtual Builder SetContentType(AudioContentType contentType)
            {
                this.contentType = contentType;
                return this;
            }

            public virtual AudioAttributes Build()
            {
                return new AudioAttributes(usage, contentType);
            }
        }
    }
}
