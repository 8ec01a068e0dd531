/*
 * Reads a JSON resource file as text and delivers it to a callback as a VFJsonDictionary, using
 * the base task's pre, background and post stages. The background stage fills either Result or
 * CaughtException. The post stage reads those two fields to decide between calling back and
 * throwing. A null resource skips the checks and the read, and yields a null callback argument.
 */
using System;
using System.IO;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
    public class VFJsonFileReadDicDao: AbstractVFAsyncTask
    {
        Action<VFJsonDictionary> CallbackMethod;
        IVFResource JsonFile;
        String Result;
        Exception CaughtException;

        public VFJsonFileReadDicDao( IVFResource jsonFile, Action<VFJsonDictionary> callback ): base()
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
                CaughtException = e;
            }
        }

        protected sealed override Boolean OnPostExecute()
        {
            if ( CallbackMethod == null ) { return false; }

            if ( JsonFile == null )
            {
                CallbackMethod( null );
                return false;
            }

            // Missing file and missing directory both map to the same not-found error. This also
            // covers a file that passed OnPreExecute's existence check but is gone at read time.
            // Any other failure is wrapped in VFRuntimeException.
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

            // With no text read, the callback still runs, with null, and false is returned.
            if ( Result == null )
            {
                CallbackMethod( null );
                return false;
            }

            CallbackMethod( new VFJsonDictionary( Result ) );
            return true;
        }
    }
}
