/*
 * Describes the Lwf module's sprite atlas to the base atlas class by name and local directory. It
 * also exposes one Dummy sprite, which VFLwfBuilder uses as a placeholder.
 */
using System;
using LANNEZO.Core;

namespace LANNEZO.Lwf
{
    public class LwfAtlas: AbstractVFResourceAtlas
    {
        /// <summary>
        /// Declared before Dummy, so static initialization has set it by the time Dummy's
        /// constructor passes it to the base.
        /// </summary>
        static readonly IVFResourceAtlas ResourceAtlas = new LwfAtlas();
        public static readonly IVFSprite Dummy = new Sprite( "dummy" );
        public LwfAtlas() { }

        const String                             _Name     = "VFLwfAtlas";
        static readonly IVFLocalDirectory _LocalDir = new VFResourceDirectory( VFResourceDirectory.Atlas, "LANNEZO.Lwf" );
        protected override IVFLocalDirectory LocalDir { get { return _LocalDir; } }
        protected override String Name { get { return _Name; } }

        class Sprite: VFSprite
        {
            public Sprite( String name ): base( ResourceAtlas, name ) { }
        }
    }
}
