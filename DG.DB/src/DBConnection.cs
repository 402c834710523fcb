using System;

namespace DG.DB
{
    /// <summary>
    /// This is a wrapper for the static Connection class that facilitates unit-testing and architecture DI
    /// You need an instance of this to use ANY public methods in Connection and Command
    /// </summary>
    public class DbConnection : IDbConnection
    {
        /// <summary>
        /// Execute a DbCommand object
        /// </summary>
        /// <param name="cmd"></param>
        public void ExecuteCommand(Command cmd)
        {
            Connection.ExecuteCommand(cmd);
        }

        /// <summary>
        /// Execute a DbCommand object
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public Results ExecuteCommandWithRs(Command cmd)
        { 
            Results rs;
            // When Connection reports failure the caller gets null, not an exception, so check the
            // result before use.
            if (!Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                return null;
            }

            return rs;
        }

        #region Text SQL
        /// <summary>
        /// Execute a SQL string statement
        /// </summary>
        /// <param name="sq"></param>
        public void ExecuteSQLString(SQLString sq)
        {
            Connection.ExecuteSQLString(sq);
        }

        /// <summary>
        /// Execute a SQL string statement
        /// </summary>
        /// <param name="sq"></param>
        /// <returns></returns>
        public Results ExecuteSQLStringWithRs(SQLString sq)
        {
            Results rs;
            // Same rule: null on failure.
            if (!Connection.ExecuteSQLStringWithRs(sq, out rs))
            {
                return null;
            }

            return rs;
        }
        #endregion

        #region SQLStatements
        /// <summary>
        /// Execute an SQLStatement
        /// </summary>
        /// <param name="st">SQLStatement to execute</param>
        /// <param name="type">INSERT/UPDATE/DELETE only</param>
        public void ExecuteStatement(SQLStatement st, SQLStatement.StatementType type)
        {
            Connection.ExecuteStatement(st, type);
        }
        #endregion

        /// <summary>
        /// Fetch a single DB value as a string
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public string GetSingleDBValueString(string sql)
        {
            return Connection.GetSingleDBValueString(sql);
        }

        /// <summary>
        /// Fetch a single db value as a string no exception if db is NULL
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public string GetSingleDBValueNZString(string sql)
        {
            return Connection.GetSingleDBValueNZString(sql);
        }

        /// <summary>
        /// Begin a DB transaction
        /// This does not semantically nest, and it will spit out exceptions if TransactionName is bad or the CallStack is balenced
        /// however, it is up to the caller to manager their TransactionName or CallStatck to overcome the exceptions.
        /// This is a bit of a hack since ADO.Net does not support transaction semantic nesting
        /// </summary>
        /// <param name="name"></param>
        public void BeginTransaction(string name)
        {
            // Pass the same name to CommitTransaction or RollbackTransaction.
            Connection.BeginTrans(name);
        }

        /// <summary>
        /// End a DB transaction
        /// This does not semantically nest, and it will spit out exceptions if TransactionName is bad or the CallStack is balenced
        /// however, it is up to the caller to manager their TransactionName or CallStatck to overcome the exceptions.
        /// This is a bit of a hack since ADO.Net does not support transaction semantic nesting
        /// </summary>
        /// <param name="name"></param>
        public void CommitTransaction(string name)
        {
            Connection.CommitTrans(name);
        }

        /// <summary>
        /// Invalidate a DB transaction
        /// This does not semantically nest, and it will spit out exceptions if TransactionName is bad or the CallStack is balenced
        /// however, it is up to the caller to manager their TransactionName or CallStatck to overcome the exceptions.
        /// This is a bit of a hack since ADO.Net does not support transaction semantic nesting
        /// </summary>
        /// <param name="name"></param>
        public void RollbackTransaction(string name)
        {
            Connection.RollbackTrans(name);
        }

        /// <summary>
        /// Run an SQL script
        /// </summary>
        /// <param name="path"></param>
        public void RunScriptFromFile(string path)
        {
            string strErr;
            // Script failures surface as exceptions carrying Connection's error text, unlike the
            // Execute methods, which return null.
            if (!Connection.RunScriptFromFile(path, out strErr))
            {
                throw new Exception(strErr);
            }
        }

        /// <summary>
        /// Run an SQL script
        /// </summary>
        /// <param name="script"></param>
        public void RunScriptFromString(string script)
        {
            string strErr;
            // Same contract as RunScriptFromFile.
            if (!Connection.RunScriptFromString(script, out strErr))
            {
                throw new Exception(strErr);
            }
        }
    }
}
