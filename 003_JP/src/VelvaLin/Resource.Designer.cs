#pragma warning disable 1591

namespace VelvaLin {
	
	
	/// <summary>
	///  Fake class to provide stub values for code executed in Java
	/// </summary>
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
		
		public Resource() {
		}
	}
}
#pragma warning restore 1591
