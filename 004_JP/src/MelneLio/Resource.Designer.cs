#pragma warning disable 1591

namespace MelneLio {
	
	
	/// <summary>
	///  Wrapper helper class for resource values in Android.
	/// </summary>
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
		
		public Resource() : 
				base() {
		}
	}
}
#pragma warning restore 1591
