// Stand-in for Android.Webkit.WebResourceError (Mono.Android).
namespace Android.Webkit
{
    public class WebResourceError : Java.Lang.Object
    {
        internal WebResourceError(ClientError errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }

        public virtual ClientError ErrorCode { get; }

        public virtual string Description { get; }
    }
}
