/*
 * Supplies the iOS Facebook implementation by fetching the IOSFacebook component from
 * FBComponentFactory, adding a new one when none exists.
 */
namespace Facebook
{
    using UnityEngine;

    /// <summary>
    /// Facebook loader implementation for iOS.
    /// </summary>
    public class IOSFacebookLoader : FB.CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent
                    <IOSFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
