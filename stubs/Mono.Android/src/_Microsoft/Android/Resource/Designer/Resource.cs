// Stand-in for _Microsoft.Android.Resource.Designer.Resource (the designer assembly the .NET for Android build makes): the base of a library's Resource class.
namespace _Microsoft.Android.Resource.Designer
{
    public class Resource
    {
        public Resource()
        {
        }
    }
}
