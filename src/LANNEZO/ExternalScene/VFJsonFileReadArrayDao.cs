/*
 * Reads a JSON resource file as text and hands it to a callback as a VFJsonArray, split over the
 * three stages of AbstractVFAsyncTask. OnPreExecute rejects a missing file before any read.
 * DoInBackground only stores the text or the caught exception in fields. OnPostExecute turns that
 * shared state into a callback or a thrown exception, so it depends on DoInBackground having run
 * first.
 */
using System;
using System.IO;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
    public class VFJsonFileReadArrayDao: AbstractVFAsyncTask
    {
        Action<VFJsonArray> CallbackMethod;
        IVFResource JsonFile;
        String Result;
        Exception CaughtException;

        public VFJsonFileReadArrayDao( IVFResource jsonFile, Action<VFJsonArray> callback ): base()
        {
            JsonFile = jsonFile;
            CallbackMethod = callback;
        }

        protected sealed override void OnPreExecute()
        {
            if ( JsonFile == null ) { return; }
            if ( JsonFile.IsExist == false )
            {
                throw new VFResourceNotFoundException( JsonFile );
            }
        }

        protected sealed override void DoInBackground()
        {
            if ( JsonFile == null ) { return; }
            try
            {
                Result = File.ReadAllText( JsonFile.PathWithExtention ) ;
            }
            catch ( Exception e )
            {
                // The exception is kept, not rethrown, so it surfaces in OnPostExecute, where
                // missing-file cases become VFResourceNotFoundException.
                CaughtException = e;
            }
        }

        protected sealed override Boolean OnPostExecute()
        {
            if ( CallbackMethod == null ) { return false; }

            // A null resource is not an error: the callback gets null and the task reports false.
            if ( JsonFile == null )
            {
                CallbackMethod( null );
                return false;
            }

            if ( CaughtException != null )
            {
                if ( CaughtException is FileNotFoundException )
                {
                    throw new VFResourceNotFoundException( JsonFile );
                }

                if ( CaughtException is DirectoryNotFoundException )
                {
                    throw new VFResourceNotFoundException( JsonFile );
                }
                throw new VFRuntimeException( CaughtException );
            }

            if ( Result == null )
            {
                CallbackMethod( null );
                return false;
            }

            CallbackMethod( new VFJsonArray( Result ) );
            return true;
        }
    }
}
