/*
 * Declares the database operations an implementation must provide: running commands, SQL strings
 * or statements with or without returned Results, reading a single value as a string, named
 * transactions, and running scripts from files or strings.
 */
namespace DG.DB {
  public interface IDbConnection {

    void ExecuteCommand(Command cmd);

    Results ExecuteCommandWithRs(Command cmd);

    void ExecuteSQLString(SQLString sq);

    Results ExecuteSQLStringWithRs(SQLString sq);

    void ExecuteStatement(SQLStatement st, SQLStatement.StatementType type);

    string GetSingleDBValueString(string sql);

    string GetSingleDBValueNZString(string sql);

    void BeginTransaction(string name);

    void CommitTransaction(string name);

    void RollbackTransaction(string name);

    void RunScriptFromFile(string path);

    void RunScriptFromString(string script);
  }

}
