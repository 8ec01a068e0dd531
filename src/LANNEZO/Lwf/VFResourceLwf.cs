/*
 * Names an LWF resource for the base resource class. Its local directory defaults to the shared
 * Lwf folder under Root, and it tells loaders to take textures as .png files from that same
 * directory.
 */
using System;
using LANNEZO.Core;

namespace LANNEZO.Lwf
{
    public class VFResourceLwf: AbstractVFResource, IVFResourceLwf
    {
        const String   _TextureExtention = ".png";
        String   _Name;
        IVFLocalDirectory _LocalDir;

        public VFResourceLwf( String name, IVFLocalDirectory localDir = null )
        {
            if ( name == null )
            {
                throw new VFArgumentNullException( "name" );
            }
            _Name     = name;
            // A null localDir falls back to Lwf. That static field is already initialized before
            // any instance constructor runs.
            _LocalDir = localDir ?? Lwf;
        }

        public static readonly VFResourceDirectory Lwf = new VFResourceDirectory( VFResourceDirectory.Root, "Lwf" );
        protected override String         Name { get { return _Name; } }
        protected override IVFLocalDirectory LocalDir { get { return _LocalDir; } }
        public IVFLocalDirectory TextureDir { get { return _LocalDir; } }
        public String TextureExtention     { get { return _TextureExtention; } }
    }
}
