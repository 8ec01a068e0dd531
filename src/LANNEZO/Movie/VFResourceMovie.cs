/*
 * Names a movie for AbstractVFResourceMovie and records where it may live: a local directory, a
 * server directory, or both. Every constructor rejects a null name. The single-location
 * constructors also reject a null directory and leave the other one null. The three-argument form
 * accepts null for either directory.
 */
using System;
using LANNEZO.Core;

namespace LANNEZO.Movie
{
    public class VFResourceMovie: AbstractVFResourceMovie
    {
        IVFServerDirectory _ServerDir;
        IVFLocalDirectory  _LocalDir;
        String             _Name;

        public VFResourceMovie( String movieName, IVFLocalDirectory localDir, IVFServerDirectory serverDir )
        {
            if ( movieName == null )
            {
                throw new VFArgumentNullException( "movieName" );
            }
            _Name      = movieName;
            _LocalDir  = localDir;
            _ServerDir = serverDir;
        }
        public VFResourceMovie( String movieName, IVFLocalDirectory localDir )
        {
            if ( movieName == null )
            {
                throw new VFArgumentNullException( "movieName" );
            }
            if ( localDir == null )
            {
                throw new VFArgumentNullException( "localDir" );
            }
            _Name      = movieName;
            _LocalDir  = localDir;
        }
        public VFResourceMovie( String movieName, IVFServerDirectory serverDir )
        {
            if ( movieName == null )
            {
                throw new VFArgumentNullException( "movieName" );
            }
            if ( serverDir == null )
            {
                throw new VFArgumentNullException( "serverDir" );
            }
            _Name      = movieName;
            _ServerDir = serverDir;
        }

        /// <summary>
        /// These overrides are how the base class reads the fields. A directory not given to the
        /// chosen constructor reads as null.
        /// </summary>
        protected override IVFServerDirectory ServerDir { get { return _ServerDir; } }
        protected override IVFLocalDirectory LocalDir  { get { return _LocalDir; } }
        protected override String Name { get { return _Name; } }
    }
}
