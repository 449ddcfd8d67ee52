/*
 * Gives the compiled Facebook loader an iOS implementation, adding that component when it doesn't
 * exist.
 */
using UnityEngine;


namespace Facebook {
	public class IOSFacebookLoader : global::FB.CompiledFacebookLoader {
		protected override IFacebook fb {
			get {
				return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
			}
		}
	}
}
