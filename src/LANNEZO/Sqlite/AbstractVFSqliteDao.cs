/*
 * Base for tasks that run one SQLite statement against a database resource and deliver a typed
 * result. Subclasses supply Query, ParamList, HasResult and GetResult. OnPreExecute opens the
 * database only if the file exists. DoInBackground runs a query or a non-query and stores the
 * table or the exception. OnPostExecute turns each row into a VFJsonDictionary keyed by column and
 * passes the list through GetResult to the callback. When an error delegate is given, failures go
 * to it instead of being thrown.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.Sqlite
{
    public abstract class AbstractVFSqliteDao<T>: AbstractVFAsyncTask
    {
        Action<T>                      CallbackMethod;
        SqliteDatabase                 SqliteDb;
        DataTable                      Result;
        IVFResource                    DBFile;
        Exception                      CaughtException;
        Action<Exception>              ErrorDelegate;


        protected abstract String               Query     { get; }
        protected abstract IList<Object>        ParamList { get; }
        protected abstract T                    GetResult( IList<VFJsonDictionary> result );
        protected abstract Boolean              HasResult { get; }

        public AbstractVFSqliteDao( IVFResource dbFile, Action<T> callback, Action<Exception> errorDelegate = null ): base()
        {
            ErrorDelegate = errorDelegate;
            DBFile        = dbFile;
            CallbackMethod = callback;
        }

        protected Boolean HasException { get { return CaughtException != null; } }

        protected sealed override void OnPreExecute()
        {
            if ( DBFile == null ) { return; }
            if ( DBFile.IsExist == false )
            {
                if ( ErrorDelegate != null )
                {
                    ErrorDelegate( new VFResourceNotFoundException( DBFile ) );
                    return;
                }
                else
                {
                    throw new VFResourceNotFoundException( DBFile );
                }
            }
            // Opening only after the existence check leaves SqliteDb null for a missing file.
            // Later stages treat that as their signal to do nothing.
            SqliteDb = new SqliteDatabase( DBFile );
        }

        protected sealed override void DoInBackground()
        {
            if ( DBFile == null || SqliteDb == null ) { return; }
            try
            {
                // HasResult chooses ExecuteQuery for statements that return rows. Otherwise Result
                // stays null, and the callback later receives GetResult(null).
                if ( HasResult )
                {
                    Result = SqliteDb.ExecuteQuery( Query, ParamList );
                }
                else
                {
                    SqliteDb.ExecuteNonQuery( Query, ParamList );
                }
            }
            catch ( Exception e )
            {
                CaughtException = e;
            }
        }

        protected sealed override Boolean OnPostExecute()
        {
            if ( CallbackMethod == null ) { return false; }

            if ( DBFile == null )
            {
                // With no file at all, the subclass still builds its answer from GetResult(null),
                // and false is returned.
                CallbackMethod( GetResult( null ) );
                return false;
            }

            // No database was opened because the file was missing; ErrorDelegate already ran.
            if ( SqliteDb == null ) { return false; }

            if ( CaughtException != null )
            {
                if ( ErrorDelegate != null )
                {
                    ErrorDelegate( CaughtException );
                    return false;
                }

                // SQLite errors are wrapped together with the database file. Any other exception
                // becomes VFRuntimeException.
                if ( CaughtException is SqliteException )
                {
                    throw new VFSqliteException( CaughtException, DBFile );
                }
                throw new VFRuntimeException( CaughtException );
            }

            if ( Result == null )
            {
                CallbackMethod( GetResult( null ) );
                return false;
            }

            List<VFJsonDictionary> resultList = new List<VFJsonDictionary>();
            foreach ( DataRow row in Result.Rows )
            {
                // For example, a row with id=1 and name='a' becomes a dictionary with those two
                // keys. An empty table gives an empty list, which still goes through GetResult and
                // returns true.
                VFJsonDictionary noRecordDic = new VFJsonDictionary();
                foreach ( var item in row )
                {
                    noRecordDic[ item.Key ] = item.Value;
                }
                resultList.Add( noRecordDic );
            }
            CallbackMethod( GetResult( resultList ) );
            return true;
        }
    }
}
