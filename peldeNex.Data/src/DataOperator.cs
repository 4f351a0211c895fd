/*
 * Wraps one ADO.NET provider behind table-oriented calls: it turns table names, column arrays and
 * value arrays into parameterized SELECT, INSERT, UPDATE and DELETE text, runs it, and returns row
 * counts, single values or DataSets. The builders write each statement into the shared field
 * _currentHandleString and bind values on the DbCommand they receive, and the calling method
 * copies that text into CommandText before running it, usually on a connection it opens and
 * disposes itself. Placeholder prefix and paging SQL depend on the provider name and, for
 * SqlClient, on the server version text read once by the constructor. The Trans* methods share one
 * connection and transaction that BeginTransaction opens and EndTransaction commits. When an
 * appSettings key names a mapping file, its "dataTables" section supplies keys, sort columns and
 * table relations used on the returned DataSets.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using peldeNex.Data.Configuration;
using System.Web;

namespace peldeNex.Data {
    /// <summary>
    /// 数据操作类，所有对数据库的操作方法
    /// </summary>
    public class DataOperator {
        /// <summary>
        /// Statement text under construction. Every builder and several public methods overwrite
        /// it, so it has to be copied into CommandText before another builder runs on this
        /// instance, and one instance cannot safely build two statements at the same time.
        /// </summary>
        private string _currentHandleString;
        /// <summary>
        /// Provider name compared with ProviderName to choose the Oracle select layout, the Oracle
        /// page filter and the ':' placeholder prefix.
        /// </summary>
        private string _oracleProvider = "System.Data.OracleClient";
        private string _mssqlversion = null;
        private string _prefix = "@";
        /// <summary>
        /// True when the mapping appSettings key had a value at construction; Select, GetByRandom,
        /// GetByJoin, the procedure queries, Search and ConstituteRestriction consult it before
        /// touching _dataTableSection.
        /// </summary>
        private bool _existMappingFile;
        /// <summary>
        /// 是否加载数据关系约束
        /// </summary>
        private bool _loadMapping;
        /// <summary>
        /// Source of every connection and of the provider factory used for adapters and parameters;
        /// created by Initialize or InitializeFreeConnection and never replaced afterwards.
        /// </summary>
        private DataProvider _provider;
        // Cache database connection and object
        private DbConnection _connection;
        /// <summary>
        /// Transaction opened by BeginTransaction on _connection; TransInsert, TransDelete and
        /// TransUpdate enlist their commands in it, and EndTransaction commits it.
        /// </summary>
        private DbTransaction _transaction;
        /// <summary>
        /// Mapping section loaded by LoadDataTableSection; it stays null when no mapping file is
        /// configured.
        /// </summary>
        private DataTableSection _dataTableSection;

        /// <summary>
        /// 获取与此数据库操作对象相关的数据连接对象
        /// </summary>
        private DbConnection Connection {
            // BeginTransaction keeps the connection returned here in _connection so the Trans*
            // methods reuse it.
            get { return _provider.GetConnection(); }
        }

        /// <summary>
        /// 获取或设置当前的数据库连接对象的活动事务
        /// </summary>
        private DbTransaction Transaction {
            // Read by the Trans* methods and EndTransaction; BeginTransaction writes the backing
            // field directly.
            set { _transaction = value; }
            get { return _transaction; }
        }

        /// <summary>
        /// 获取 ADO.NET 提供程序的名字
        /// </summary>
        public string ProviderName {
            // Compared with "System.Data.SqlClient" and _oracleProvider throughout to pick SQL
            // dialects.
            get { return _provider.ProviderName; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DataOperator()
            : this("ConnectionString", "MappingPath") {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectionStringName"></param>
        /// <param name="mappingFilePath"></param>
        public DataOperator(string connectionStringName, string mappingFilePath) {
            // The provider must exist before anything else, because the version probe and the
            // prefix choice both read its name.
            Initialize(connectionStringName);
            // Restrictions from the mapping are applied after queries by default; SearchNull and
            // Search switch this off while they merge several tables.
            _loadMapping = true;

            #region 初始化标识

            // Only SqlClient connects here to read the server version, so constructing an operator
            // for it opens a connection and fails if the server cannot be reached. Other providers
            // get an empty string, which MakeMSSQLSelect treats like a 2005 server and
            // GetPageCount does not.
            if (_provider.ProviderName == "System.Data.SqlClient")
                _mssqlversion = GetMSSQLVersion();
            else
                _mssqlversion = string.Empty;

            // mappingFilePath is an appSettings key, not a path: the key's value is the file path.
            // The parameterless constructor uses the keys "ConnectionString" and "MappingPath".
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings[mappingFilePath]))
                _existMappingFile = false;
            else {
                // 存在映射文件，初始化配置表对象
                _existMappingFile = true;
                // The mapping section is read once here and reused by every later query on this
                // instance.
                LoadDataTableSection(mappingFilePath);
            }
            #endregion
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectionStringName"></param>
        /// <param name="connectionString"></param>
        /// <param name="providerName"></param>
        /// <param name="mappingFilePath"></param>
        public DataOperator(string connectionStringName, string connectionString, string providerName, string mappingFilePath) {
            // Builds the provider from an explicit connection string and provider name, passed
            // along with the name, instead of only a named entry.
            InitializeFreeConnection(connectionStringName, connectionString, providerName);
            _loadMapping = true;

            #region 初始化标识

            // Same SqlClient-only version probe as the two-argument constructor, with the same
            // connection made at construction.
            if (_provider.ProviderName == "System.Data.SqlClient")
                _mssqlversion = GetMSSQLVersion();
            else
                _mssqlversion = string.Empty;

            // Same appSettings lookup as the two-argument constructor: an empty or missing value
            // leaves the operator without mapping.
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings[mappingFilePath]))
                _existMappingFile = false;
            else {
                // 存在映射文件，初始化配置表对象
                _existMappingFile = true;
                LoadDataTableSection(mappingFilePath);
            }
            #endregion
        }

        /// <summary>
        /// Same as the four-argument constructor, except that existsConfigFile false skips the
        /// appSettings lookup entirely, so the operator has no mapping and the methods that require
        /// one throw ApplicationException.
        /// </summary>
        public DataOperator(string connectionStringName, string connectionString, string providerName, string mappingFilePath, bool existsConfigFile) {
            InitializeFreeConnection(connectionStringName, connectionString, providerName);
            _loadMapping = true;

            #region 初始化标识

            // Version probe is done regardless of existsConfigFile.
            if (_provider.ProviderName == "System.Data.SqlClient")
                _mssqlversion = GetMSSQLVersion();
            else
                _mssqlversion = string.Empty;

            // When false, _existMappingFile stays false and _dataTableSection stays null even if
            // the key is set in appSettings.
            if (existsConfigFile) {
                if (string.IsNullOrEmpty(ConfigurationManager.AppSettings[mappingFilePath]))
                    _existMappingFile = false;
                else {
                    // 存在映射文件，初始化配置表对象
                    _existMappingFile = true;
                    LoadDataTableSection(mappingFilePath);
                }
            }
            else
                _existMappingFile = false;
            #endregion
        }

        /// <summary>
        /// 初始化，此方法必须
        /// </summary>
        /// <param name="connectionStringName"></param>
        private void Initialize(string connectionStringName) {
            // Oracle gets ':' placeholders; every other provider keeps the '@' default set in the
            // field initializer.
            _provider = new DataProvider(connectionStringName);
            if (_provider.ProviderName == _oracleProvider)
                _prefix = ":";
        }

        /// <summary>
        /// 另一种初始化方式，此方法必须
        /// </summary>
        /// <param name="connectionStringName"></param>
        /// <param name="connectionString"></param>
        /// <param name="providerName"></param>
        private void InitializeFreeConnection(string connectionStringName, string connectionString, string providerName) {
            // Same prefix rule as Initialize, applied to the provider built from explicit values.
            _provider = new DataProvider(connectionStringName, connectionString, providerName);
            if (_provider.ProviderName == _oracleProvider)
                _prefix = ":";
        }

        /// <summary>
        /// 附加分页条件
        /// 注：此方法在生成SQL语句完成后生效
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="pageIndex"></param>
        /// <param name="sortColumns"></param>
        private void AppendPagination(string tableName, int rowPerPage, int pageIndex, string sortColumns) {
            // rowPerPage 0 means unpaged and nothing is appended, matching the builders, which
            // only emit the numbered subquery when rowPerPage is non-zero.
            if (rowPerPage == 0)
                return;
            // For non-Oracle providers this filters the ROWNUM alias produced by MakeMSSQLSelect,
            // either the ROW_NUMBER column of the derived table or the IDENTITY column of #TMP.
            // pageIndex is zero-based: rowPerPage 10 and pageIndex 2 give BETWEEN 21 AND 30.
            if (_provider.ProviderName != _oracleProvider) {
                _currentHandleString += " WHERE ROWNUM BETWEEN "
                    + (rowPerPage * pageIndex + 1) + " AND " + (rowPerPage * (pageIndex + 1));
            }
            else {
                // The Oracle filter targets RN from MakeOracleSelect's middle query; rowPerPage 20
                // and pageIndex 0 give RN BETWEEN 1 AND 20.
                _currentHandleString += " WHERE";
                // ROWNUM is numbered as rows come out, so the page is taken on its copy RN.
                _currentHandleString += " RN BETWEEN " + (rowPerPage * pageIndex + 1)
                    + " AND " + (rowPerPage * (pageIndex + 1));
                // rowPerPage is already known to be non-zero here. The trailing ORDER BY prefixes
                // sortColumns with tableName, matching the outer alias MakeOracleSelect gives;
                // with table T and sortColumns "A, B" the text becomes ORDER BY T.A, B.
                if (sortColumns != null && rowPerPage != 0)
                    _currentHandleString += " ORDER BY " + tableName + "." + sortColumns;
            }
        }

        /// <summary>
        /// 组装Oracle查询SQL语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="conditionOperator"></param>
        /// <param name="combination"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="pageIndex"></param>
        /// <param name="sortColumns"></param>
        /// <param name="command"></param>
        private void MakeOracleSelect(string tableName, string[] queryColumns, 
            string[] conditionColumns, object[] conditionValues, 
            string conditionOperator, string combination, 
            int rowPerPage, int pageIndex, string sortColumns, DbCommand command) {
            // Paged Oracle queries nest three levels: the innermost selects and sorts, the middle
            // numbers rows as RN, and AppendPagination filters RN on the outer one. For table EMP,
            // columns ID and NAME, sort ID: SELECT * FROM(SELECT ROWNUM RN,EMP.* FROM(SELECT
            // EMP.ID,EMP.NAME FROM EMP ORDER BY ID) EMP) EMP.
            if (rowPerPage != 0)
                _currentHandleString = "SELECT * FROM(SELECT ROWNUM RN," + tableName + ".* FROM(SELECT ";
            else
                _currentHandleString = "SELECT ";

            // Query columns are qualified with the table name; a null array selects tableName.*.
            if (queryColumns != null) {
                // Commas go between columns but not after the last one.
                for (int index = 0; index < queryColumns.Length; index++) {
                    _currentHandleString += tableName + "." + queryColumns[index];
                    if (index != queryColumns.Length - 1)
                        _currentHandleString += ",";
                }
            }
            else
                _currentHandleString += tableName + ".*";

            // Condition columns below are written as given, not qualified with the table name.
            _currentHandleString += " FROM " + tableName;
            // Each condition is column, operator and an indexed placeholder, with the combination
            // word (such as AND or OR) between conditions and not after the last; every condition
            // shares the same operator.
            if (conditionColumns != null) {
                _currentHandleString += " WHERE ";
                for (int index = 0; index < conditionColumns.Length; index++) {
                    // Both branches produce the same SQL text; LIKE only changes the value bound
                    // below.
                    if (conditionOperator.ToUpper() == "LIKE")
                        _currentHandleString += conditionColumns[index] + " "
                            + conditionOperator + " " + _prefix + index + " ";
                    else
                        _currentHandleString += conditionColumns[index] + " "
                            + conditionOperator + " " + _prefix + index + " ";
                    // With two conditions and combination OR the text reads "A = :0 OR B = :1 ".
                    if (index != conditionColumns.Length - 1)
                        _currentHandleString += combination + " ";
                    // For LIKE the value is wrapped in '%' on both sides, so "ab" becomes "%ab%"
                    // and matches anywhere in the column. conditionValues must be at least as long
                    // as conditionColumns, since it is indexed in step.
                    if (conditionOperator.ToUpper() == "LIKE")
                        command.Parameters.Add(GetParameter(index.ToString(),
                            "%" + conditionValues[index] + "%"));
                    else
                        command.Parameters.Add(GetParameter(index.ToString(),
                            conditionValues[index]));
                }
            }
            // Closes the two subqueries opened above after ordering the innermost by sortColumns,
            // so ROWNUM numbers rows in that order; both aliases reuse tableName.
            if (rowPerPage != 0)
                _currentHandleString += " ORDER BY " + sortColumns + ") " + tableName + ") " + tableName;
        }

        /// <summary>
        /// 组装MS SQL查询SQL语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="conditionOperator"></param>
        /// <param name="combination"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="pageIndex"></param>
        /// <param name="sortColumns"></param>
        /// <param name="appendConditions"></param>
        /// <param name="exceptOtherCondition"></param>
        /// <param name="command"></param>
        private void MakeMSSQLSelect(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues,
            string conditionOperator, string combination,
            int rowPerPage, int pageIndex, string sortColumns, string appendConditions, bool exceptOtherCondition, DbCommand command) {
            // An empty version string, which every non-SqlClient provider has, takes this branch
            // too, so ROW_NUMBER paging is used there. For SqlClient the choice depends on whether
            // the uppercased @@VERSION text contains SQL SERVER 2005.
            if (_mssqlversion.Contains("SQL SERVER 2005") || _mssqlversion == string.Empty) {
                // The paged form wraps the select in a derived table so AppendPagination can
                // filter on the computed ROWNUM column.
                if (rowPerPage != 0)
                    _currentHandleString = "SELECT * FROM(SELECT ";
                else
                    _currentHandleString = "SELECT ";
                // Columns are written unqualified; a null array selects *.
                if (queryColumns != null) {
                    for (int index = 0; index < queryColumns.Length; index++) {
                        _currentHandleString += queryColumns[index];
                        if (index != queryColumns.Length - 1)
                            _currentHandleString += ",";
                    }
                }
                else
                    _currentHandleString += "*";
                // Rows are numbered by sortColumns; sort "Id" adds ,ROW_NUMBER() OVER(ORDER BY Id)
                // AS ROWNUM to the column list.
                if (rowPerPage != 0)
                    _currentHandleString += ",ROW_NUMBER() OVER(ORDER BY " + sortColumns + ") AS ROWNUM";
                // FROM follows the column list, including the ROWNUM column when paged.
                _currentHandleString += " FROM " + tableName;
                if (conditionColumns != null) {
                    _currentHandleString += " WHERE ";
                    // exceptOtherCondition wraps the generated conditions in parentheses, so an
                    // appended OR clause combines with the whole group rather than only with the
                    // last condition.
                    if (exceptOtherCondition)
                        _currentHandleString += "(";
                    // Placeholders run from 0 upward in the order of conditionColumns.
                    for (int index = 0; index < conditionColumns.Length; index++) {
                        if (conditionOperator.ToUpper() == "LIKE")
                            _currentHandleString += conditionColumns[index] + " "
                                + conditionOperator + " " + _prefix + index + " ";
                        else
                            _currentHandleString += conditionColumns[index] + " "
                                + conditionOperator + " " + _prefix + index + " ";
                        if (index != conditionColumns.Length - 1)
                            _currentHandleString += combination + " ";
                        if (conditionOperator.ToUpper() == "LIKE")
                            command.Parameters.Add(GetParameter(index.ToString(), "%" + conditionValues[index] + "%"));
                        else
                            command.Parameters.Add(GetParameter(index.ToString(), conditionValues[index]));
                    }
                }
                // Closes the group opened after WHERE.
                if (exceptOtherCondition)
                    _currentHandleString += ")";
                // appendConditions is raw SQL appended as is; after generated conditions it needs
                // its own leading AND or OR, and without generated conditions it becomes the whole
                // WHERE clause.
                if (appendConditions != null) {
                    if (conditionColumns != null)
                        _currentHandleString += " " + appendConditions + " ";
                    else
                        _currentHandleString += " WHERE " + appendConditions + " ";
                }
                // Paged output closes the derived table aliased as tableName and leaves ordering
                // to ROW_NUMBER; unpaged output gets a plain ORDER BY when sortColumns is given.
                // Example: T, null columns, sort Id, paged gives SELECT * FROM(SELECT
                // *,ROW_NUMBER() OVER(ORDER BY Id) AS ROWNUM FROM T) AS T, and AppendPagination
                // then adds the WHERE.
                if (rowPerPage != 0)
                    _currentHandleString += ") AS " + tableName;
                else if (sortColumns != null)
                    _currentHandleString += " ORDER BY " + sortColumns;
            }
            else {
                // Other SQL Server versions number rows with IDENTITY(INT,1,1) while copying them
                // into the session temp table #TMP, then a second statement in the same batch
                // reads #TMP; appendConditions and exceptOtherCondition are not used in this
                // branch.
                if (rowPerPage != 0)
                    _currentHandleString = "SELECT IDENTITY(INT,1,1) AS ROWNUM,";
                else
                    _currentHandleString = "SELECT ";
                if (queryColumns != null) {
                    for (int index = 0; index < queryColumns.Length; index++) {
                        _currentHandleString += queryColumns[index];
                        if (index != queryColumns.Length - 1)
                            _currentHandleString += ",";
                    }
                }
                else
                    _currentHandleString += "*";
                // SELECT ... INTO #TMP creates the temp table from the selected columns plus
                // ROWNUM; unpaged text stays a plain FROM.
                if (rowPerPage != 0)
                    _currentHandleString += " INTO #TMP FROM " + tableName;
                else
                    _currentHandleString += " FROM " + tableName;
                // Conditions are built the same way as in the other branch, numbered from 0.
                if (conditionColumns != null) {
                    _currentHandleString += " WHERE ";
                    for (int index = 0; index < conditionColumns.Length; index++) {
                        if (conditionOperator.ToUpper() == "LIKE")
                            _currentHandleString += conditionColumns[index] + " "
                                + conditionOperator + " " + _prefix + index + " ";
                        else
                            _currentHandleString += conditionColumns[index] + " "
                                + conditionOperator + " " + _prefix + index + " ";
                        if (index != conditionColumns.Length - 1)
                            _currentHandleString += combination + " ";
                        // LIKE values are wrapped in '%' as in the other builders.
                        if (conditionOperator.ToUpper() == "LIKE")
                            command.Parameters.Add(GetParameter(index.ToString(), "%" + conditionValues[index] + "%"));
                        else
                            command.Parameters.Add(GetParameter(index.ToString(), conditionValues[index]));
                    }
                }
                // The sort is placed on the statement that fills #TMP, not on the read from it.
                if (sortColumns != null)
                    _currentHandleString += " ORDER BY " + sortColumns + " ";
                // Second statement of the batch, with no separator; AppendPagination then adds
                // WHERE ROWNUM BETWEEN to it, so with page size 10 and pageIndex 0 rows 1 to 10
                // are read from #TMP.
                if (rowPerPage != 0)
                    _currentHandleString += "SELECT * FROM #TMP";
            }
        }

        /// <summary>
        /// 组装查询SQL语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="conditionOperator"></param>
        /// <param name="combination"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="pageIndex"></param>
        /// <param name="sortColumns"></param>
        /// <param name="appendConditions"></param>
        /// <param name="exceptOtherCondition"></param>
        /// <param name="command"></param>
        private void MakeSelectString(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues,
            string conditionOperator, string combination,
            int rowPerPage, int pageIndex, string sortColumns, string appendConditions, bool exceptOtherCondition, DbCommand command) {
            // Oracle gets its own builder, which takes no appendConditions or
            // exceptOtherCondition; every other provider goes through MakeMSSQLSelect.
            if (_provider.ProviderName == _oracleProvider)
                MakeOracleSelect(tableName, queryColumns, conditionColumns, conditionValues,
                    conditionOperator, combination, rowPerPage, pageIndex, sortColumns, command);
            else
                MakeMSSQLSelect(tableName, queryColumns, conditionColumns, conditionValues,
                    conditionOperator, combination, rowPerPage, pageIndex, sortColumns, appendConditions, exceptOtherCondition, command);
        }

        /// <summary>
        /// 组装更新SQL语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="updateColumns"></param>
        /// <param name="updateValues"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        private void MakeUpdateString(string tableName, string[] updateColumns, object[] updateValues,
            string[] conditionColumns, object[] conditionValues, DbCommand command) {
            // Example: updateColumns {Name, Age} and conditionColumns {Id} on T give UPDATE T SET
            // Name=@0,Age=@1 WHERE Id = @2, with parameters 0, 1 and 2 bound in that order.
            _currentHandleString = "UPDATE " + tableName + " SET ";
            // updateColumns must be non-null and updateValues at least as long; a null value is
            // sent as DBNull through GetParameter.
            for (int index = 0; index < updateColumns.Length; index++) {
                _currentHandleString += updateColumns[index] +
                    "=" + _prefix + index;
                if (index != updateColumns.Length - 1)
                    _currentHandleString += ",";
                command.Parameters.Add(GetParameter(index.ToString(), updateValues[index]));
            }
            // Condition placeholders continue after the SET placeholders so no index is used
            // twice.
            int valueIndex = updateColumns.Length;
            // With null conditionColumns no WHERE is written and the statement updates every row
            // of the table.
            if (conditionColumns != null) {
                _currentHandleString += " WHERE ";
                // In this overload conditions are equality tests joined with lowercase and.
                for (int index = 0; index < conditionColumns.Length; index++) {
                    _currentHandleString += conditionColumns[index] + " = " +
                        _prefix + (valueIndex + index);
                    if (index != conditionColumns.Length - 1)
                        _currentHandleString += " and ";
                    // Condition values are bound under the shifted indexes, matching the
                    // placeholders in the text.
                    command.Parameters.Add(GetParameter((valueIndex + index).ToString(), conditionValues[index]));
                }
            }
        }

        /// <summary>
        /// 组装更新SQL语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="updateColumns"></param>
        /// <param name="updateValues"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        private void MakeUpdateString(string tableName, string[] updateColumns, object[] updateValues,
            string[] conditionColumns, object[] conditionValues, string conditionOperator, string combination, DbCommand command) {
            // Same layout as the equality overload, but the operator and combination come from the
            // caller. Example: SET Name=@0 with condition Title and operator LIKE gives WHERE
            // Title LIKE @1, with parameter 1 bound to "%x%" for value x.
            _currentHandleString = "UPDATE " + tableName + " SET ";
            for (int index = 0; index < updateColumns.Length; index++) {
                _currentHandleString += updateColumns[index] +
                    "=" + _prefix + index;
                if (index != updateColumns.Length - 1)
                    _currentHandleString += ",";
                command.Parameters.Add(GetParameter(index.ToString(), updateValues[index]));
            }
            // Numbering continues from updateColumns.Length, as in the equality overload.
            int valueIndex = updateColumns.Length;
            if (conditionColumns != null) {
                _currentHandleString += " WHERE ";
                for (int index = 0; index < conditionColumns.Length; index++) {
                    // Both branches write the same text; only the bound value differs for LIKE.
                    if (conditionOperator.ToUpper() == "LIKE")
                        _currentHandleString += conditionColumns[index] + " "
                            + conditionOperator + " " + _prefix + (valueIndex + index) + " ";
                    else
                        _currentHandleString += conditionColumns[index] + " "
                            + conditionOperator + " " + _prefix + (valueIndex + index) + " ";
                    if (index != conditionColumns.Length - 1)
                        _currentHandleString += combination + " ";
                    // LIKE values get '%' on both sides; other operators bind the value unchanged.
                    if (conditionOperator.ToUpper() == "LIKE")
                        command.Parameters.Add(GetParameter((valueIndex + index).ToString(), "%" + conditionValues[index] + "%"));
                    else
                        command.Parameters.Add(GetParameter((valueIndex + index).ToString(), conditionValues[index]));
                }
            }
        }

        /// <summary>
        /// 组装删除SQL语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        private void MakeDeleteString(string tableName, string[] conditionColumns, object[] conditionValues, DbCommand command) {
            // Example: T with conditions {Id, Kind} gives DELETE FROM T WHERE Id = @0 and Kind =
            // @1.
            _currentHandleString = "DELETE FROM " + tableName;
            // Null conditionColumns leaves out WHERE, so every row of the table is deleted.
            if (conditionColumns != null) {
                _currentHandleString += " WHERE ";
                for (int index = 0; index < conditionColumns.Length; index++) {
                    _currentHandleString += conditionColumns[index] + " = " +
                        _prefix + index;
                    if (index != conditionColumns.Length - 1)
                        _currentHandleString += " and ";
                    // Values bind under indexes 0 upward, in step with the placeholders.
                    command.Parameters.Add(GetParameter(index.ToString(), conditionValues[index]));
                }
            }
        }

        /// <summary>
        /// 组装删除SQL语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        private void MakeDeleteString(string tableName, string[] conditionColumns, object[] conditionValues, string conditionOperator, string combination, DbCommand command) {
            // Operator and combination are chosen by the caller and the same operator applies to
            // every condition; a null conditionColumns again deletes every row.
            _currentHandleString = "DELETE FROM " + tableName;
            if (conditionColumns != null) {
                _currentHandleString += " WHERE ";
                for (int index = 0; index < conditionColumns.Length; index++) {
                    if (conditionOperator.ToUpper() == "LIKE")
                        _currentHandleString += conditionColumns[index] + " "
                            + conditionOperator + " " + _prefix + index + " ";
                    else
                        _currentHandleString += conditionColumns[index] + " "
                            + conditionOperator + " " + _prefix + index + " ";
                    if (index != conditionColumns.Length - 1)
                        _currentHandleString += combination + " ";
                    // LIKE wraps each value in '%' before binding.
                    if (conditionOperator.ToUpper() == "LIKE")
                        command.Parameters.Add(GetParameter(index.ToString(), "%" + conditionValues[index] + "%"));
                    else
                        command.Parameters.Add(GetParameter(index.ToString(), conditionValues[index]));
                }
            }
        }

        /// <summary>
        /// 组装插入语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="insertColumns"></param>
        /// <param name="insertValues"></param>
        private void MakeInsertString(string tableName, string[] insertColumns, object[] insertValues, DbCommand command) {
            // Without insertColumns the column list is omitted and the values must follow the
            // table's own column order.
            _currentHandleString = "INSERT INTO " + tableName;
            if (insertColumns != null) {
                _currentHandleString += " (";
                for (int index = 0; index < insertColumns.Length; index++) {
                    _currentHandleString += insertColumns[index];
                    if (index != insertColumns.Length - 1)
                        _currentHandleString += ",";
                }
                _currentHandleString += ")";
            }
            _currentHandleString += " VALUES (";
            // Value placeholders start after the number of insert columns, so with three columns
            // the values use @3, @4 and @5; without columns they start at @0.
            int parameterIndex;
            if (insertColumns != null)
                parameterIndex = insertColumns.Length;
            else
                parameterIndex = 0;
            // insertValues must be non-null; its length decides how many values are written.
            for (int index = 0; index < insertValues.Length; index++) {
                // A null value is written as the literal NULL instead of a placeholder.
                if (insertValues[index] != null)
                    _currentHandleString += _prefix + (parameterIndex + index);
                else
                    _currentHandleString += "NULL";
                if (index != insertValues.Length - 1)
                    _currentHandleString += ",";
                // A parameter is added for every value, including those written as NULL, so the
                // parameter collection has one entry per value.
                command.Parameters.Add(GetParameter((parameterIndex + index).ToString(), insertValues[index]));
            }
            _currentHandleString += ")";
        }

        /// <summary>
        /// 获取Access指定表的所有列信息
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public DataTable GetAccessColumns(string tableName) {
            // Opens its own OleDbConnection from the provider's connection string whatever the
            // provider name, so the string must be valid for OLE DB.
            OleDbConnection conn = new OleDbConnection(_provider.ConnectionString);
            try {
                conn.Open();
                // The restriction array follows the OLE DB column schema order catalog, schema,
                // table, column; only the table is restricted, giving one row per column of that
                // table.
                return conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null });
            }
            finally {
                conn.Close();
                conn.Dispose();
            }
        }

        /// <summary>
        /// 获取Access当前数据库所有表
        /// </summary>
        /// <returns></returns>
        public DataTable GetAccessTables() {
            // Same OLE DB connection handling as GetAccessColumns, closed and disposed in finally.
            OleDbConnection conn = new OleDbConnection(_provider.ConnectionString);
            try {
                conn.Open();
                // Restrictions are catalog, schema, table and table type; only the type is set, to
                // "Table".
                return conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });
            }
            finally {
                conn.Close();
                conn.Dispose();
            }
        }

        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="conditionOperator"></param>
        /// <param name="combination"></param>
        /// <param name="sortColumns"></param>
        /// <returns></returns>
        public int GetPageCount(string tableName, int rowPerPage,
            string[] conditionColumns, object[] conditionValues,
            string conditionOperator, string combination, string sortColumns) {
            // Passes no appended conditions.
            return GetPageCount(tableName, rowPerPage, conditionColumns, conditionValues, conditionOperator, combination, sortColumns, null);
        }

        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="conditionOperator"></param>
        /// <param name="combination"></param>
        /// <param name="sortColumns"></param>
        /// <param name="appendConditions"></param>
        /// <returns></returns>
        public int GetPageCount(string tableName, int rowPerPage,
            string[] conditionColumns, object[] conditionValues,
            string conditionOperator, string combination, string sortColumns, string appendConditions) {
            // exceptOtherCondition false: generated conditions are not parenthesized.
            return GetPageCount(tableName, rowPerPage, conditionColumns, conditionValues, conditionOperator, combination, sortColumns, appendConditions, false);
        }

        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="conditionOperator"></param>
        /// <param name="combination"></param>
        /// <param name="sortColumns"></param>
        /// <param name="appendConditions"></param>
        /// <returns></returns>
        public int GetPageCount(string tableName, int rowPerPage,
            string[] conditionColumns, object[] conditionValues,
            string conditionOperator, string combination, string sortColumns, string appendConditions, bool exceptOtherCondition) {
            // Page count is ceiling(rows / rowPerPage) done in SQL: 25 rows with rowPerPage 10
            // give 25/10 = 2 plus 1 for the remainder 5, so 3, and 20 rows give exactly 2.
            // rowPerPage must be non-zero because it becomes a divisor in the SQL.
            int pageCount = 0;
            // Uses a connection of its own, separate from any transaction started with
            // BeginTransaction.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // Unlike MakeMSSQLSelect, only a version text containing SQL SERVER 2005 takes the
                // derived-table form here; the empty string of a non-SqlClient provider goes to
                // the #TMP branch.
                if (_mssqlversion.Contains("SQL SERVER 2005")) {
                    command.CommandText += "SELECT COUNT(*) / " + rowPerPage + " + ";
                    command.CommandText += "CASE WHEN Count(*) % " + rowPerPage + " > 0 ";
                    command.CommandText += "THEN 1 ELSE 0 END ";
                    // The count runs over a derived table built like the paged select of
                    // MakeMSSQLSelect, with all columns selected.
                    command.CommandText += "FROM (SELECT ";
                    command.CommandText += "*";
                    // The ROW_NUMBER column is added only when sortColumns is given; the count
                    // itself does not depend on it.
                    if (sortColumns != null)
                        command.CommandText += ",ROW_NUMBER() OVER(ORDER BY " + sortColumns + ") AS ROWNUM";
                    command.CommandText += " FROM " + tableName;
                    if (conditionColumns != null) {
                        command.CommandText += " WHERE ";
                        // Parentheses group the generated conditions so appendConditions attaches
                        // to the whole group, as in MakeMSSQLSelect.
                        if (exceptOtherCondition)
                            command.CommandText += "(";
                        for (int index = 0; index < conditionColumns.Length; index++) {
                            if (conditionOperator.ToUpper() == "LIKE")
                                command.CommandText += conditionColumns[index] + " "
                                    + conditionOperator + " " + _prefix + index + " ";
                            else
                                command.CommandText += conditionColumns[index] + " "
                                    + conditionOperator + " " + _prefix + index + " ";
                            if (index != conditionColumns.Length - 1)
                                command.CommandText += combination + " ";
                            if (conditionOperator.ToUpper() == "LIKE")
                                command.Parameters.Add(GetParameter(index.ToString(), "%" + conditionValues[index] + "%"));
                            else
                                command.Parameters.Add(GetParameter(index.ToString(), conditionValues[index]));
                        }
                    }
                    if (exceptOtherCondition)
                        command.CommandText += ")";
                    // appendConditions follows the same rules as in MakeMSSQLSelect: raw SQL that
                    // needs its own AND or OR after generated conditions.
                    if (appendConditions != null) {
                        if (conditionColumns != null)
                            command.CommandText += " " + appendConditions + " ";
                        else
                            command.CommandText += " WHERE " + appendConditions + " ";
                    }
                    // Closes the derived table under the alias tableName, since SQL Server
                    // requires derived tables to be named.
                    command.CommandText += ") AS " + tableName;
                    IDataReader reader = command.ExecuteReader();
                    // With no row returned pageCount stays 0.
                    if (reader.Read())
                        pageCount = Convert.ToInt32(reader[0]);
                    return pageCount;
                }
                else {
                    // Copies the matching rows into #TMP with an IDENTITY column, then counts #TMP
                    // in a second statement of the same batch; appendConditions and
                    // exceptOtherCondition are not used here.
                    command.CommandText += "SELECT IDENTITY(INT,1,1) AS ROWNUM,* ";
                    command.CommandText += " INTO #TMP FROM " + tableName;
                    if (conditionColumns != null) {
                        command.CommandText += " WHERE ";
                        for (int index = 0; index < conditionColumns.Length; index++) {
                            if (conditionOperator.ToUpper() == "LIKE")
                                command.CommandText += conditionColumns[index] + " "
                                    + conditionOperator + " " + _prefix + index + " ";
                            else
                                command.CommandText += conditionColumns[index] + " "
                                    + conditionOperator + " " + _prefix + index + " ";
                            if (index != conditionColumns.Length - 1)
                                command.CommandText += combination + " ";
                            if (conditionOperator.ToUpper() == "LIKE")
                                command.Parameters.Add(GetParameter(index.ToString(), "%" + conditionValues[index] + "%"));
                            else
                                command.Parameters.Add(GetParameter(index.ToString(), conditionValues[index]));
                        }
                    }
                    // Sorting only orders the copy into #TMP and does not change the count.
                    if (sortColumns != null)
                        command.CommandText += " ORDER BY " + sortColumns + " ";
                    // Same ceiling expression as the other branch, evaluated over #TMP.
                    command.CommandText += "SELECT COUNT(*) / " + rowPerPage + " + ";
                    command.CommandText += "CASE WHEN Count(*) % " + rowPerPage + " > 0 ";
                    command.CommandText += "THEN 1 ELSE 0 END ";
                    command.CommandText += "FROM #TMP";
                    // The reader comes from the last statement of the batch, the one that returns
                    // the count.
                    IDataReader reader = command.ExecuteReader();
                    if (reader.Read())
                        pageCount = Convert.ToInt32(reader[0]);
                    return pageCount;
                }
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="sortColumnName"></param>
        /// <returns></returns>
        public int GetPageCount(string tableName, int rowPerPage, string sortColumnName) {
            // No conditions: null columns and values skip the WHERE clause in the nine-argument
            // overload.
            return GetPageCount(tableName, rowPerPage, null, null, sortColumnName);
        }

        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="sortColumnName"></param>
        /// <returns></returns>
        public int GetPageCount(string tableName, int rowPerPage, string[] conditionColumns, object[] conditionValues, string sortColumnName) {
            // Defaults to equality conditions joined with AND.
            return GetPageCount(tableName, rowPerPage, conditionColumns, conditionValues, "=", "AND", sortColumnName);
        }

        /// <summary>
        /// 获取指定表的子项
        /// </summary>
        /// <param name="parentConditionColumns">用于筛选父项的条件列</param>
        /// <param name="parentConditionValues">用于筛选父项的条件值</param>
        /// <param name="parentKeyColumns">获取父项主键列名</param>
        /// <param name="childForeignKeyColumns">获取子项外键列名</param>
        /// <returns></returns>
        public DataSet SelectChild(string parentTableName, string childTableName,
            string[] parentConditionColumns, object[] parentConditionValues,
            string[] parentKeyColumns, string[] childForeignKeyColumns) {
            // Returns the child rows whose foreign keys point at parent rows matching the parent
            // conditions; no mapping restrictions are applied here.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // The statement has the form SELECT * FROM child WHERE fk1 IN (subquery1) AND fk2
                // IN (subquery2), one IN clause per foreign-key column, each subquery selecting
                // the matching parent key column under the parent conditions.
                string commandString = "SELECT * FROM " + childTableName + " WHERE ";

                // 构建子SQL查询语句
                for (int index = 0; index < childForeignKeyColumns.Length; index++) {
                    // childForeignKeyColumns[index] pairs by position with
                    // parentKeyColumns[index], so the parent array must be at least as long as the
                    // child array.
                    string childForeignKeyColumn = childForeignKeyColumns[index];
                    commandString += childForeignKeyColumn + " IN ( ";
                    // 各子查询使用同样的参数，只在第一次加入命令
                    MakeSelectString(parentTableName, new string[] { parentKeyColumns[index] },
                        parentConditionColumns, parentConditionValues, "=", "AND", 0, 0, null, null, false, index == 0 ? command : connection.CreateCommand());
                    // MakeSelectString left the subquery in _currentHandleString; it is copied
                    // here before the next iteration overwrites it. rowPerPage 0 and a null sort
                    // keep the subquery unpaged and unordered.
                    commandString += _currentHandleString;
                    commandString += " )";
                    // Multiple IN clauses are joined with AND, so a child row must match on every
                    // key column.
                    if (index != childForeignKeyColumns.Length - 1)
                        commandString += " AND ";
                }
                // The assembled text goes on the first command, the one that received the parent
                // condition parameters.
                command.CommandText = commandString;
                // The provider's factory creates an adapter matching the connection type.
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;

                DataSet ds = new DataSet();
                dataAdapter.Fill(ds, childTableName);
                // Fill stores the rows under childTableName, which Search relies on when merging.
                return ds;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="pageIndex"></param>
        /// <param name="sortColumns"></param>
        /// <returns></returns>
        public DataSet Select(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues, int rowPerPage, int pageIndex, string sortColumns) {
            // Equality conditions joined with AND, paged by rowPerPage and pageIndex, with no
            // appended SQL.
            return Select(tableName, queryColumns, conditionColumns, conditionValues, "=", "AND", rowPerPage, pageIndex, sortColumns, null, false);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="sortColumns"></param>
        /// <returns></returns>
        public DataSet Select(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues, string sortColumns) {
            // Unpaged: rowPerPage and pageIndex are 0, ordered by sortColumns when given.
            return Select(tableName, queryColumns, conditionColumns, conditionValues, "=", "AND", 0, 0, sortColumns, null, false);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public DataSet Select(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues, string conditionOperator, string combination, int rowPerPage, int pageIndex, string sortColumns, string appendConditions) {
            // Adds the appended SQL without parenthesizing the generated conditions.
            return Select(tableName, queryColumns, conditionColumns, conditionValues, conditionOperator, combination, rowPerPage, pageIndex, sortColumns, appendConditions, false);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="sortColumns"></param>
        /// <returns></returns>
        public DataSet Select(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues, string conditionOperator, string combination, int rowPerPage, int pageIndex, string sortColumns) {
            // Caller-chosen operator and combination, paged, with nothing appended.
            return Select(tableName, queryColumns, conditionColumns, conditionValues, conditionOperator, combination, rowPerPage, pageIndex, sortColumns, null, false);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public DataSet Select(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues) {
            // Unpaged and unordered equality query; Search uses it to load whole tables.
            return Select(tableName, queryColumns, conditionColumns, conditionValues, "=", "AND", 0, 0, null, null, false);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="sortColumns"></param>
        /// <returns></returns>
        public DataSet Select(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues, string conditionOperator, string combination, string sortColumns) {
            // Unpaged, with caller-chosen operator and combination and an optional ORDER BY.
            return Select(tableName, queryColumns, conditionColumns, conditionValues, conditionOperator, combination, 0, 0, sortColumns, null, false);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public DataSet Select(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues, string conditionOperator, string combination) {
            // Unpaged and unordered, with caller-chosen operator and combination.
            return Select(tableName, queryColumns, conditionColumns, conditionValues, conditionOperator, combination, 0, 0, null, null, false);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="conditionOperator"></param>
        /// <param name="combination"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="pageIndex"></param>
        /// <param name="sortColumns"></param>
        /// <param name="appendConditions"></param>
        /// <param name="exceptOtherCondition"></param>
        /// <returns></returns>
        public DataSet Select(string tableName, string[] queryColumns,
            string[] conditionColumns, object[] conditionValues,
            string conditionOperator, string combination,
            int rowPerPage, int pageIndex, string sortColumns, string appendConditions, bool exceptOtherCondition) {
            // Every Select overload ends here.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // Builds the statement and binds condition values on this command; the text is
                // left in _currentHandleString.
                MakeSelectString(tableName, queryColumns, conditionColumns, conditionValues,
                    conditionOperator, combination, rowPerPage, pageIndex, sortColumns, appendConditions, exceptOtherCondition, command);
                // Must run after MakeSelectString because it appends the page filter to the text
                // that call left; with rowPerPage 0 it adds nothing.
                AppendPagination(tableName, rowPerPage, pageIndex, sortColumns);
                // Copies the finished text only now, after paging has been appended.
                command.CommandText = _currentHandleString;
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;

                DataSet ds = new DataSet();
                // Results land in a table named tableName, which ConstituteRestriction and later
                // DataSet merges match by name.
                dataAdapter.Fill(ds, tableName);
                // Restrictions apply only when a mapping file was loaded and no multi-table search
                // has switched _loadMapping off; queryColumns is passed along with them.
                if (_existMappingFile && _loadMapping)
                    ConstituteRestriction(tableName, ds, queryColumns);
                return ds;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 查询返回空数据集
        /// </summary>
        /// <returns></returns>
        public DataSet SelectNullTable(string tableName) {
            // Names containing '-' return null without touching the database.
            if (tableName.Contains("-"))
                return null;
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // TOP 0 returns no rows, so Fill builds only the table's schema.
                command.CommandText = "SELECT TOP 0 * FROM " + tableName;
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;

                DataSet ds = new DataSet();
                // The empty table is named tableName, so SearchNull can merge several of them by
                // name.
                dataAdapter.Fill(ds, tableName);
                return ds;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 获取列总数
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public int GetColumnsCount(string tableName) {
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // WHERE 1=2 matches no row, so Fill brings back only the schema and the column
                // count is read from it.
                command.CommandText = "SELECT * FROM " + tableName + " WHERE 1=2";
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;

                DataSet ds = new DataSet();
                dataAdapter.Fill(ds, tableName);

                // Counts the columns as the database reports them for SELECT *; AcceptChanges
                // pairs this count with DataTable columns by position.
                return ds.Tables[tableName].Columns.Count;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 判断数据库中是否存在某表
        /// 注：此方法仅对MS SQL有效
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool ContainsTable(string tableName) {
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // Looks in the SQL Server catalog dbo.sysobjects for a user table (XTYPE 'U') with
                // this name, bound as parameter 0.
                _currentHandleString = "SELECT * FROM dbo.sysobjects WHERE XTYPE = 'U' AND Name = " + _prefix + "0";
                command.Parameters.Add(GetParameter("0", tableName));
                command.CommandText = _currentHandleString;
                DbDataReader reader = command.ExecuteReader();
                // Any returned row means the table exists.
                if (reader.Read())
                    return true;
                else
                    return false;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 判断指定记录是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public bool Exists(string tableName, string[] conditionColumns, object[] conditionValues) {
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // Equality conditions joined with and; null conditionColumns only asks whether the
                // table has any row at all.
                _currentHandleString = "SELECT * FROM " + tableName;
                if (conditionColumns != null) {
                    _currentHandleString += " WHERE ";
                    for (int index = 0; index < conditionColumns.Length; index++) {
                        _currentHandleString += conditionColumns[index] + " = " +
                            _prefix + index + " ";
                        if (index != conditionColumns.Length - 1)
                            _currentHandleString += "and ";
                        command.Parameters.Add(GetParameter(index.ToString(), conditionValues[index]));
                    }
                }
                command.CommandText = _currentHandleString;
                DbDataReader reader = command.ExecuteReader();
                // Only the first row is read, so several matches still give true.
                if (reader.Read())
                    return true;
                else
                    return false;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="updateColumns"></param>
        /// <param name="updateValues"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public int Update(string tableName, string[] updateColumns, object[] updateValues,
            string[] conditionColumns, object[] conditionValues) {
            // Opens its own connection, so the update takes effect on its own, outside any
            // transaction from BeginTransaction.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                MakeUpdateString(tableName, updateColumns, updateValues, conditionColumns, conditionValues, command);
                command.CommandText = _currentHandleString;
                // Returns the provider's affected-row count.
                int effect = command.ExecuteNonQuery();
                return effect;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="updateColumns"></param>
        /// <param name="updateValues"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public int Update(string tableName, string[] updateColumns, object[] updateValues,
            string[] conditionColumns, object[] conditionValues, string conditionOperator, string combination) {
            // Same as the equality Update, with caller-chosen operator and combination.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // LIKE conditions are wrapped in '%' by the builder.
                MakeUpdateString(tableName, updateColumns, updateValues, conditionColumns, conditionValues, conditionOperator, combination, command);
                command.CommandText = _currentHandleString;
                int effect = command.ExecuteNonQuery();
                return effect;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public int Delete(string tableName, string[] conditionColumns, object[] conditionValues) {
            // Runs on its own connection, outside any transaction from BeginTransaction.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // Null conditionColumns produces a DELETE without WHERE.
                MakeDeleteString(tableName, conditionColumns, conditionValues, command);
                command.CommandText = _currentHandleString;
                int effect = command.ExecuteNonQuery();
                return effect;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public int Delete(string tableName, string[] conditionColumns, object[] conditionValues, string conditionOperator, string combination) {
            // Same as the equality Delete, with caller-chosen operator and combination.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // Each condition uses the same operator; LIKE values are wrapped in '%'.
                MakeDeleteString(tableName, conditionColumns, conditionValues, conditionOperator, combination, command);
                command.CommandText = _currentHandleString;
                int effect = command.ExecuteNonQuery();
                return effect;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="insertColumns"></param>
        /// <param name="insertValues"></param>
        /// <returns></returns>
        public int Insert(string tableName, string[] insertColumns, object[] insertValues) {
            // Runs on its own connection, outside any transaction from BeginTransaction.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // Null values become the literal NULL in the text.
                MakeInsertString(tableName, insertColumns, insertValues, command);
                command.CommandText = _currentHandleString;
                int effect = command.ExecuteNonQuery();
                return effect;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 事务性插入
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="insertColumns"></param>
        /// <param name="insertValues"></param>
        /// <returns></returns>
        public int TransInsert(string tableName, string[] insertColumns, object[] insertValues) {
            // Uses the connection stored by BeginTransaction, so BeginTransaction must come first
            // and EndTransaction must follow to commit.
            DbConnection connection = _connection;
            try {
                DbCommand command = connection.CreateCommand();
                MakeInsertString(tableName, insertColumns, insertValues, command);
                command.CommandText = _currentHandleString;
                // Enlisting the command in the stored transaction ties its work to the later
                // Commit or Rollback.
                command.Transaction = Transaction;
                int effect = command.ExecuteNonQuery();
                return effect;
            }
            catch (Exception ex) {
                // Rolls back every statement issued since BeginTransaction, not only this one; the
                // exception is rethrown after the shared connection is closed, so no later Trans*
                // call or EndTransaction works until BeginTransaction runs again.
                Transaction.Rollback();
                // 事务已结束，关闭其连接
                connection.Close();
                connection.Dispose();
                throw ex;
            }
        }

        /// <summary>
        /// 事务性删除
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public int TransDelete(string tableName, string[] conditionColumns, object[] conditionValues) {
            // Shares the BeginTransaction connection; null conditionColumns deletes every row
            // inside the transaction.
            DbConnection connection = _connection;
            try {
                DbCommand command = connection.CreateCommand();
                MakeDeleteString(tableName, conditionColumns, conditionValues, command);
                command.CommandText = _currentHandleString;
                command.Transaction = Transaction;
                int effect = command.ExecuteNonQuery();
                return effect;
            }
            catch (Exception ex) {
                // Same rollback-close-rethrow handling as TransInsert.
                Transaction.Rollback();
                // 事务已结束，关闭其连接
                connection.Close();
                connection.Dispose();
                throw ex;
            }
        }

        /// <summary>
        /// 事务性更新
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="updateColumns"></param>
        /// <param name="updateValues"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public int TransUpdate(string tableName, string[] updateColumns, object[] updateValues,
            string[] conditionColumns, object[] conditionValues) {
            // Shares the BeginTransaction connection and transaction, with equality conditions
            // only.
            DbConnection connection = _connection;
            try {
                DbCommand command = connection.CreateCommand();
                MakeUpdateString(tableName, updateColumns, updateValues, conditionColumns, conditionValues, command);
                command.CommandText = _currentHandleString;
                command.Transaction = Transaction;
                int effect = command.ExecuteNonQuery();
                return effect;
            }
            catch (Exception ex) {
                // Same rollback-close-rethrow handling as TransInsert.
                Transaction.Rollback();
                // 事务已结束，关闭其连接
                connection.Close();
                connection.Dispose();
                throw ex;
            }
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private DbParameter GetParameter(string name, object value) {
            // Parameters are named with the bare index string such as "0", while the SQL text uses
            // _prefix plus that index such as "@0".
            DbParameter parameter = _provider.GetDbProviderFactory().CreateParameter();
            parameter.ParameterName = name;
            // null becomes DBNull.Value so the database receives SQL NULL.
            if (value == null)
                parameter.Value = DBNull.Value;
            else
                parameter.Value = value;
            return parameter;
        }

        /// <summary>
        /// 开始事务
        /// </summary>
        public void BeginTransaction() {
            // The connection and transaction are kept in fields, so one instance holds at most one
            // open transaction; a second call replaces both references.
            _connection = Connection;
            _connection.Open();
            // Isolation level is the provider's default, since none is passed.
            _transaction = _connection.BeginTransaction();
        }

        /// <summary>
        /// 结束事务
        /// </summary>
        public void EndTransaction() {
            // Commits, then closes and disposes the shared connection; call it only after
            // BeginTransaction and only when no Trans* call has failed, since a failure has
            // already closed the connection.
            Transaction.Commit();
            _connection.Close();
            _connection.Dispose();
        }

        #region 基本方法
        /// <summary>
        /// 随机获得数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public DataSet GetByRandom(string tableName) {
            // All rows in random order, with no conditions.
            return GetByRandom(tableName, null, null, 0);
        }

        /// <summary>
        /// 随机获得数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public DataSet GetByRandom(string tableName, string[] conditionColumns, object[] conditionValues) {
            // Matching rows, all of them, in random order.
            return GetByRandom(tableName, conditionColumns, conditionValues, 0);
        }

        /// <summary>
        /// 随机获得数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="rowCount"></param>
        /// <returns></returns>
        public DataSet GetByRandom(string tableName, int rowCount) {
            // rowCount random rows from the whole table.
            return GetByRandom(tableName, null, null, rowCount);
        }

        /// <summary>
        /// 随机获得数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="rowCount"></param>
        /// <returns></returns>
        public DataSet GetByRandom(string tableName, string[] conditionColumns, object[] conditionValues, int rowCount) {
            // Equality conditions joined with AND, no appended SQL.
            return GetByRandom(tableName, conditionColumns, conditionValues, "=", "AND", rowCount, null, false);
        }

        /// <summary>
        /// 随机获得数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="appendConditions"></param>
        /// <returns></returns>
        public DataSet GetByRandom(string tableName, string[] conditionColumns, object[] conditionValues, string conditionOperator, string combination, int rowCount, string appendConditions, bool exceptOtherCondition) {
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // rowCount 0 returns all matching rows; otherwise TOP limits the count, so
                // rowCount 5 gives SELECT TOP 5 *, NewID() AS RANDOM FROM T.
                if (rowCount == 0)
                    _currentHandleString = "SELECT *, NewID() AS RANDOM FROM " + tableName;
                else
                    _currentHandleString = "SELECT TOP " + rowCount + " *, NewID() AS RANDOM FROM " + tableName;
                if (conditionColumns != null) {
                    _currentHandleString += " WHERE ";
                    // Parentheses group the generated conditions so appended SQL attaches to the
                    // whole group.
                    if (exceptOtherCondition)
                        _currentHandleString += "(";
                    for (int index = 0; index < conditionColumns.Length; index++) {
                        if (conditionOperator.ToUpper() == "LIKE")
                            _currentHandleString += conditionColumns[index] + " "
                                + conditionOperator + " " + _prefix + index + " ";
                        else
                            _currentHandleString += conditionColumns[index] + " "
                                + conditionOperator + " " + _prefix + index + " ";
                        if (index != conditionColumns.Length - 1)
                            _currentHandleString += combination + " ";
                        if (conditionOperator.ToUpper() == "LIKE")
                            command.Parameters.Add(GetParameter(index.ToString(), "%" + conditionValues[index] + "%"));
                        else
                            command.Parameters.Add(GetParameter(index.ToString(), conditionValues[index]));
                    }
                }
                if (exceptOtherCondition)
                    _currentHandleString += ")";
                // Raw appended SQL follows the same rules as in MakeMSSQLSelect.
                if (appendConditions != null) {
                    if (conditionColumns != null)
                        _currentHandleString += " " + appendConditions + " ";
                    else
                        _currentHandleString += " WHERE " + appendConditions + " ";
                }
                // Each row gets a fresh NEWID() value and sorting by it shuffles the rows; RANDOM
                // remains as an extra column in the result.
                _currentHandleString += " ORDER BY RANDOM";
                command.CommandText = _currentHandleString;
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;

                DataSet ds = new DataSet();
                dataAdapter.Fill(ds, tableName);
                // Restrictions are applied without a column list.
                if (_existMappingFile && _loadMapping)
                    ConstituteRestriction(tableName, ds, null);
                return ds;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 执行Transact-SQL语句 
        /// </summary>
        /// <param name="sqlString"></param>
        /// <returns></returns>
        public int ExecuteCommand(string sqlString) {
            // Runs sqlString as given with no parameters and returns the affected-row count.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sqlString;
                return command.ExecuteNonQuery();
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 执行多条T-SQL语句
        /// </summary>
        /// <param name="sqlStringCollection"></param>
        /// <returns></returns>
        public int ExecuteCommand(string[] sqlStringCollection) {
            // All statements share one connection and one transaction.
            DbConnection connection = _provider.GetConnection();
            connection.Open();
            // The transaction is opened before the try, so a failure to begin it propagates
            // without rollback handling.
            DbTransaction transaction = connection.BeginTransaction();
            DbCommand command = connection.CreateCommand();
            try {
                int effect = 0;
                foreach (string sqlString in sqlStringCollection) {
                    command.CommandText = sqlString;
                    command.Transaction = transaction;
                    // Counts are summed: statements affecting 2, 0 and 5 rows return 7.
                    effect += command.ExecuteNonQuery();
                }
                transaction.Commit();
                return effect;
            }
            catch {
                // Any failure undoes every statement and returns 0, the same value a batch that
                // changed no rows returns, so the result alone does not tell the two apart.
                transaction.Rollback();
                return 0;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 查询SQL
        /// </summary>
        /// <param name="sqlString"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public DataSet ExecuteQueryCommand(string sqlString, string tableName)
        {
            // Runs arbitrary query text and fills a table named tableName; further result sets get
            // Fill's numbered names based on tableName.
            DbConnection connection = _provider.GetConnection();
            DataSet ds = null;
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sqlString;
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;
                ds = new DataSet();
                dataAdapter.Fill(ds, tableName);
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
            // Returned after finally, so the connection is already closed.
            return ds;
        }
        #endregion

        #region Consult UI
        /// <summary>
        /// 查询SQL
        /// </summary>
        /// <param name="sqlString"></param>
        /// <param name="tableName"></param>
        /// <param name="rowCountPerPage"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public DataSet ExecuteQueryCommand(string sqlString, string tableName, int rowCountPerPage, int pageIndex) {
            // Wraps arbitrary query text to return one page, using SQL Server temp-table syntax.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DataSet ds = new DataSet();
                // pageIndex is one-based here, unlike the builders: rowCountPerPage 10 and
                // pageIndex 3 give rows 21 to 30, and pageIndex 1 gives rows 1 to 10.
                int start = rowCountPerPage * (pageIndex - 1) + 1;
                int end = rowCountPerPage * pageIndex;
                DbCommand command = connection.CreateCommand();
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;
                command.CommandText = "";
                // The caller's query becomes a derived table aliased tableName; its rows are
                // copied into #tmp with an IDENTITY RowIndex, then a second statement of the batch
                // reads one page. The query must be valid as a derived table, which SQL Server
                // does not allow with a bare ORDER BY.
                command.CommandText += "SELECT IDENTITY(INT, 1, 1) AS RowIndex,* INTO #tmp ";
                command.CommandText += "FROM (";
                command.CommandText += sqlString + ") AS " + tableName + " ";
                command.CommandText += "SELECT * FROM #tmp ";
                command.CommandText += "WHERE RowIndex BETWEEN " + start + " AND " + end + " ";
                // The page comes from the final SELECT of the batch, since the SELECT INTO returns
                // no rows.
                dataAdapter.Fill(ds, tableName);
                return ds;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }
        #endregion

        #region 获取指定字段数据
        /// <summary>
        /// 查询指定记录的某一字段的值
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumn"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public object QueryFieldValue(string tableName, string queryColumn, string[] conditionColumns, object[] conditionValues) {
            object value = null;
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // queryColumn and tableName go into the text unparameterized; equality conditions
                // joined with and are bound from parameter 0 upward.
                command.CommandText = "SELECT " + queryColumn + " FROM " + tableName;
                if (conditionColumns != null) {
                    command.CommandText += " WHERE ";
                    for (int index = 0; index < conditionColumns.Length; index++) {
                        command.CommandText += conditionColumns[index] + " = " +
                            _prefix + index + " ";
                        if (index != conditionColumns.Length - 1)
                            command.CommandText += "and ";
                        command.Parameters.Add(GetParameter(index.ToString(), conditionValues[index]));
                    }
                }
                IDataReader reader = command.ExecuteReader();
                // Only the first column of the first row is returned; no row gives null, while a
                // stored NULL gives DBNull.Value.
                if (reader.Read())
                    value = reader[0];
                reader.Close();
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
            return value;
        }

        /// <summary>
        /// 查询指定记录的某一字段的值
        /// </summary>
        /// <param name="sqlString"></param>
        /// <returns></returns>
        public object QueryFieldValue(string sqlString) {
            // Same first-row, first-column result for arbitrary query text; no row gives null.
            object value = null;
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sqlString;
                DbDataReader reader = command.ExecuteReader();
                if (reader.Read())
                    value = reader[0];
                reader.Close();
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
            return value;
        }
        #endregion

        #region 执行存储过程
        #region 执行无返回值的存储过程
        /// <summary>
        /// 执行存储过程
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="parameters"></param>
        /// <param name="parameterValues"></param>
        /// <returns></returns>
        public int ExecuteProcedure(string procedureName, string[] parameters, object[] parameterValues) {
            // Runs a stored procedure with input parameters and returns the provider's
            // affected-row count.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = procedureName;
                // StoredProcedure makes CommandText the procedure name rather than SQL text.
                command.CommandType = CommandType.StoredProcedure;
                if (parameters != null) {
                    DbParameter sqlParameter;
                    // parameters and parameterValues pair by position; values are assigned as
                    // given, without the null-to-DBNull step of GetParameter.
                    for (int index = 0; index < parameters.Length; index++) {
                        sqlParameter = _provider.GetDbProviderFactory().CreateParameter();
                        sqlParameter.ParameterName = parameters[index];
                        sqlParameter.Value = parameterValues[index];
                        command.Parameters.Add(sqlParameter);
                    }
                }
                int result = command.ExecuteNonQuery();
                return result;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }
        #endregion

        #region 执行无返回的存储过程并返回值
        /// <summary>
        /// 执行存储过程并返回值
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="parameters"></param>
        /// <param name="parameterValues"></param>
        /// <returns></returns>
        public object ExecuteProcedureReturn(string procedureName, string[] parameters, object[] parameterValues) {
            // Runs a stored procedure and returns the value its RETURN statement produces.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = procedureName;
                command.CommandType = CommandType.StoredProcedure;
                if (parameters != null) {
                    DbParameter sqlParameter;
                    for (int index = 0; index < parameters.Length; index++) {
                        sqlParameter = _provider.GetDbProviderFactory().CreateParameter();
                        sqlParameter.ParameterName = parameters[index];
                        sqlParameter.Value = parameterValues[index];
                        command.Parameters.Add(sqlParameter);
                    }
                }
                // The return value is captured through an extra parameter with Direction
                // ReturnValue, named "ReturnValue" and read back by that name.
                DbParameter returnParameter = _provider.GetDbProviderFactory().CreateParameter();
                returnParameter.ParameterName = "ReturnValue";
                returnParameter.Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add(returnParameter);
                command.ExecuteNonQuery();
                // Read after ExecuteNonQuery, when the provider has filled it in.
                return command.Parameters["ReturnValue"].Value;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }
        #endregion

        #region 执行存储过程并返回输出参数
        /// <summary>
        /// 执行存储过程并返回输出参数
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="parameters"></param>
        /// <param name="parameterValues"></param>
        /// <param name="outputParameters"></param>
        /// <returns></returns>
        public IDictionary<string, object> ExecuteProcedure(string procedureName, string[] parameters,
            object[] parameterValues, string[] outputParameters) {
            // Output values are returned keyed by parameter name.
            IDictionary<string, object> outputInformation = new Dictionary<string, object>();
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = procedureName;
                command.CommandType = CommandType.StoredProcedure;
                if (parameters != null) {
                    DbParameter sqlParameter;
                    for (int index = 0; index < parameters.Length; index++) {
                        sqlParameter = _provider.GetDbProviderFactory().CreateParameter();
                        sqlParameter.ParameterName = parameters[index];
                        sqlParameter.Value = parameterValues[index];
                        command.Parameters.Add(sqlParameter);
                    }
                }
                // outputParameters must be non-null; each becomes an Output parameter with Size
                // 12, which caps how much of a variable-length output value comes back.
                for (int index = 0; index < outputParameters.Length; index++) {
                    DbParameter sqlParameter = _provider.GetDbProviderFactory().CreateParameter();
                    sqlParameter.ParameterName = outputParameters[index];
                    sqlParameter.Direction = ParameterDirection.Output;
                    sqlParameter.Size = 12;
                    command.Parameters.Add(sqlParameter);
                }
                command.ExecuteNonQuery();
                // Collects each Output-direction parameter after execution; duplicate names make
                // Dictionary.Add throw.
                foreach (DbParameter p in command.Parameters)
                    if (p.Direction == ParameterDirection.Output)
                        outputInformation.Add(p.ParameterName, p.Value);
                return outputInformation;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }
        #endregion

        #region 执行存储过程并返回输出参数与数据集
        /// <summary>
        /// 执行存储过程并返回输出参数
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="parameters"></param>
        /// <param name="parameterValues"></param>
        /// <param name="outputParameters"></param>
        /// <returns></returns>
        public IDictionary<string, object> ExecuteQueryProcedure(string procedureName,
            string[] parameters, object[] parameterValues, string[] outputParameters, string[] tableNames, out DataSet dsResult) {
            IDictionary<string, object> outputInformation = new Dictionary<string, object>();
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = procedureName;
                command.CommandType = CommandType.StoredProcedure;
                if (parameters != null) {
                    DbParameter sqlParameter;
                    for (int index = 0; index < parameters.Length; index++) {
                        sqlParameter = _provider.GetDbProviderFactory().CreateParameter();
                        sqlParameter.ParameterName = parameters[index];
                        sqlParameter.Value = parameterValues[index];
                        command.Parameters.Add(sqlParameter);
                    }
                }
                for (int index = 0; index < outputParameters.Length; index++) {
                    DbParameter sqlParameter = _provider.GetDbProviderFactory().CreateParameter();
                    sqlParameter.ParameterName = outputParameters[index];
                    sqlParameter.Direction = ParameterDirection.Output;
                    sqlParameter.Size = 12;
                    command.Parameters.Add(sqlParameter);
                }
                // Fill runs the procedure; output values are read only afterwards, once its result
                // sets have been consumed.
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;

                dsResult = new DataSet();
                dataAdapter.Fill(dsResult);
                // Result tables are renamed by position, so tableNames needs at least as many
                // entries as result sets; extra names are ignored.
                for (int index = 0; index < dsResult.Tables.Count; index++)
                    dsResult.Tables[index].TableName = tableNames[index];
                // Checks only _existMappingFile, not _loadMapping, and applies restrictions for
                // tableNames[0].
                if (_existMappingFile)
                    ConstituteRestriction(tableNames[0], dsResult, null);
                foreach (DbParameter p in command.Parameters)
                    if (p.Direction == ParameterDirection.Output)
                        outputInformation.Add(p.ParameterName, p.Value);
                return outputInformation;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }
        #endregion

        #region 执行存储过程并返回结果
        /// <summary>
        /// 执行存储过程并返回结果
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="parameters"></param>
        /// <param name="parameterValues"></param>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        public DataSet ExecuteQueryProcedure(string procedureName, string[] parameters, object[] parameterValues, string[] tableNames) {
            // Runs a stored procedure and returns its result sets under caller-given names.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = procedureName;
                command.CommandType = CommandType.StoredProcedure;
                if (parameters != null) {
                    DbParameter sqlParameter;
                    for (int index = 0; index < parameters.Length; index++) {
                        sqlParameter = _provider.GetDbProviderFactory().CreateParameter();
                        sqlParameter.ParameterName = parameters[index];
                        sqlParameter.Value = parameterValues[index];
                        command.Parameters.Add(sqlParameter);
                    }
                }
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;

                DataSet dsResult = new DataSet();
                dataAdapter.Fill(dsResult);
                // Tables are renamed by position, as in the overload with output parameters.
                for (int index = 0; index < dsResult.Tables.Count; index++)
                    dsResult.Tables[index].TableName = tableNames[index];
                // Restrictions use the first name, whatever the number of tables.
                if (_existMappingFile)
                    ConstituteRestriction(tableNames[0], dsResult, null);
                return dsResult;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }
        #endregion
        #endregion

        private string GetMSSQLVersion() {
            string version = string.Empty;
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT @@VERSION";
                IDataReader reader = command.ExecuteReader();
                if (reader.Read())
                    version = Convert.ToString(reader[0]).ToUpper();
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
            return version;
        }

        /// <summary>
        /// 获取两表连接之后查询的结果
        /// </summary>
        /// <param name="tableName">第一张表的表名</param>
        /// <param name="table2">第二张表的表名</param>
        /// <param name="relationColumn">两张表的关联列，即：用于连接的列(奇数项为第一张表的列，偶数项是第二张表的列)</param>
        /// <param name="joinType">连接的关系:INNER,RIGHT,LEFT,FULL</param>
        /// <param name="queryColumns">要展示的列（格式：表名.列名 或 列名）</param>
        /// <param name="parameters">指定条件判断的列名（格式：表名.列名 或 列名）</param>
        /// <param name="parameterValues">指定列的条件值</param>
        /// <param name="rowPerPage">每页个数</param>
        /// <param name="pageIndex">页码</param>
        /// <returns>DataSet 指定查询列的集合</returns>
        public DataSet GetByJoin(string tableName, string table2, string[] relationColumn, string joinType, string[] queryColumns,
            string[] parameters, object[] parameterValues, int rowPerPage, int pageIndex, string sortColumns, string resultName) {
            // Equality conditions joined with AND, paged, with no supposeTable or appended
            // condition.
            return GetByJoin(tableName, table2, relationColumn, joinType, queryColumns, parameters, parameterValues, "=", "AND", rowPerPage, pageIndex, sortColumns, resultName);
        }

        /// <summary>
        /// 获取两表连接之后查询的结果
        /// </summary>
        /// <param name="tableName">第一张表的表名</param>
        /// <param name="table2">第二张表的表名</param>
        /// <param name="relationColumn">两张表的关联列，即：用于连接的列(奇数项为第一张表的列，偶数项是第二张表的列)</param>
        /// <param name="joinType">连接的关系:INNER,RIGHT,LEFT,FULL</param>
        /// <param name="queryColumns">要展示的列（格式：表名.列名 或 列名）</param>
        /// <param name="parameters">指定条件判断的列名（格式：表名.列名 或 列名）</param>
        /// <param name="parameterValues">指定列的条件值</param>
        /// <returns>DataSet 指定查询列的集合</returns>
        public DataSet GetByJoin(string tableName, string table2, string[] relationColumn, string joinType, string[] queryColumns,
            string[] parameters, object[] parameterValues, string sortColumns, string resultName) {
            // Unpaged equality join.
            return GetByJoin(tableName, table2, relationColumn, joinType, queryColumns, parameters, parameterValues, "=", "AND", 0, 0, sortColumns, resultName);
        }

        /// <summary>
        /// 获取两表连接之后查询的结果
        /// </summary>
        /// <param name="tableName">第一张表的表名</param>
        /// <param name="table2">第二张表的表名</param>
        /// <param name="relationColumn">两张表的关联列，即：用于连接的列(奇数项为第一张表的列，偶数项是第二张表的列)</param>
        /// <param name="joinType">连接的关系:INNER,RIGHT,LEFT,FULL</param>
        /// <param name="queryColumns">要展示的列（格式：表名.列名 或 列名）</param>
        /// <param name="parameters">指定条件判断的列名（格式：表名.列名 或 列名）</param>
        /// <param name="parameterValues">指定列的条件值</param>
        /// <returns>DataSet 指定查询列的集合</returns>
        public DataSet GetByJoin(string tableName, string table2, string[] relationColumn, string joinType, string[] queryColumns,
            string[] parameters, object[] parameterValues, string conditionOperator, string combination, string sortColumns, string resultName) {
            // Unpaged join with caller-chosen operator and combination.
            return GetByJoin(tableName, table2, relationColumn, joinType, queryColumns, parameters, parameterValues, conditionOperator, combination, 0, 0, sortColumns, resultName);
        }

        /// <summary>
        /// 获取两表连接之后查询的结果
        /// </summary>
        /// <param name="tableName">第一张表的表名</param>
        /// <param name="table2">第二张表的表名</param>
        /// <param name="relationColumn">两张表的关联列，即：用于连接的列(奇数项为第一张表的列，偶数项是第二张表的列)</param>
        /// <param name="joinType">连接的关系:INNER,RIGHT,LEFT,FULL</param>
        /// <param name="queryColumns">要展示的列（格式：表名.列名 或 列名）</param>
        /// <param name="parameters">指定条件判断的列名（格式：表名.列名 或 列名）</param>
        /// <param name="parameterValues">指定列的条件值</param>
        /// <param name="rowPerPage">每页个数</param>
        /// <param name="pageIndex">页码</param>
        /// <returns>DataSet 指定查询列的集合</returns>
        public DataSet GetByJoin(string tableName, string table2, string[] relationColumn, string joinType, string[] queryColumns,
            string[] parameters, object[] parameterValues, string conditionOperator, string combination, int rowPerPage, int pageIndex, string sortColumns, string resultName) {
            // No appended condition.
            return GetByJoin(tableName, table2, relationColumn, joinType, queryColumns, parameters, parameterValues, conditionOperator, combination, null, rowPerPage, pageIndex, sortColumns, resultName);
        }

        /// <summary>
        /// 获取两表连接之后查询的结果
        /// </summary>
        /// <param name="tableName">第一张表的表名</param>
        /// <param name="table2">第二张表的表名</param>
        /// <param name="relationColumn">两张表的关联列，即：用于连接的列(奇数项为第一张表的列，偶数项是第二张表的列)</param>
        /// <param name="joinType">连接的关系:INNER,RIGHT,LEFT,FULL</param>
        /// <param name="queryColumns">要展示的列（格式：表名.列名 或 列名）</param>
        /// <param name="parameters">指定条件判断的列名（格式：表名.列名 或 列名）</param>
        /// <param name="parameterValues">指定列的条件值</param>
        /// <param name="rowPerPage">每页个数</param>
        /// <param name="pageIndex">页码</param>
        /// <returns>DataSet 指定查询列的集合</returns>
        public DataSet GetByJoin(string tableName, string table2, string[] relationColumn, string joinType, string[] queryColumns,
            string[] parameters, object[] parameterValues, string conditionOperator, string combination, string appendCondition, int rowPerPage, int pageIndex, string sortColumns, string resultName) {
            // No supposeTable: FROM names tableName itself.
            return GetByJoin(tableName, table2, null, relationColumn, joinType, queryColumns, parameters, parameterValues, conditionOperator, combination, appendCondition, rowPerPage, pageIndex, sortColumns, resultName);
        }

        /// <summary>
        /// 获取两表连接之后查询的结果
        /// </summary>
        /// <param name="tableName">第一张表的表名</param>
        /// <param name="table2">第二张表的表名</param>
        /// <param name="relationColumn">两张表的关联列，即：用于连接的列(奇数项为第一张表的列，偶数项是第二张表的列)</param>
        /// <param name="joinType">连接的关系:INNER,RIGHT,LEFT,FULL</param>
        /// <param name="queryColumns">要展示的列（格式：表名.列名 或 列名）</param>
        /// <param name="parameters">指定条件判断的列名（格式：表名.列名 或 列名）</param>
        /// <param name="parameterValues">指定列的条件值</param>
        /// <returns>DataSet 指定查询列的集合</returns>
        public DataSet GetByJoin(string tableName, string table2, string supposeTable, string[] relationColumn, string joinType, string[] queryColumns,
            string[] parameters, object[] parameterValues, string conditionOperator, string combination, string sortColumns, string resultName) {
            // Unpaged, with no appended condition.
            return GetByJoin(tableName, table2, supposeTable, relationColumn, joinType, queryColumns, parameters, parameterValues, conditionOperator, combination, null, 0, 0, sortColumns, resultName);
        }

        /// <summary>
        /// 获取两表连接之后查询的结果
        /// </summary>
        /// <param name="tableName">第一张表的表名</param>
        /// <param name="table2">第二张表的表名</param>
        /// <param name="relationColumn">两张表的关联列，即：用于连接的列(奇数项为第一张表的列，偶数项是第二张表的列)</param>
        /// <param name="joinType">连接的关系:INNER,RIGHT,LEFT,FULL</param>
        /// <param name="queryColumns">要展示的列（格式：表名.列名 或 列名）</param>
        /// <param name="parameters">指定条件判断的列名（格式：表名.列名 或 列名）</param>
        /// <param name="parameterValues">指定列的条件值</param>
        /// <param name="rowPerPage">每页个数</param>
        /// <param name="pageIndex">页码</param>
        /// <returns>DataSet 指定查询列的集合</returns>
        public DataSet GetByJoin(string tableName, string table2, string supposeTable, string[] relationColumn, string joinType, string[] queryColumns,
            string[] parameters, object[] parameterValues, string conditionOperator, string combination, string appendCondition, int rowPerPage, int pageIndex, string sortColumns, string resultName) {
            DataSet ds = null;
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // Paging needs both sortColumns and a non-zero rowPerPage, because ROW_NUMBER
                // needs an ORDER BY; with rowPerPage set but no sortColumns the whole result comes
                // back unpaged.
                if (sortColumns != null && rowPerPage != 0)
                    _currentHandleString = "SELECT * FROM(SELECT ";
                else
                    _currentHandleString = "SELECT ";
                // queryColumns are written as given, either table.column or column; a null array
                // selects table2.* only.
                if (queryColumns != null) {
                    for (int index = 0; index < queryColumns.Length; index++) {
                        _currentHandleString += queryColumns[index];
                        if (index != queryColumns.Length - 1)
                            _currentHandleString += ",";
                    }
                }
                else
                    _currentHandleString += table2 + ".*";
                // Rows are numbered by tableName.sortColumns, so the sort column is qualified with
                // the first table.
                if (sortColumns != null && rowPerPage != 0)
                    _currentHandleString += ",ROW_NUMBER() OVER(ORDER BY " + tableName + "." + sortColumns + ") AS ROWNUM";
                // supposeTable, when given, replaces tableName after FROM, while the ON clause
                // below still qualifies columns with tableName, so whatever supposeTable holds has
                // to make tableName's columns reachable under that name.
                if (supposeTable != null)
                    _currentHandleString += " FROM " + supposeTable + " "
                        + joinType + " JOIN " + table2;
                else
                    _currentHandleString += " FROM " + tableName + " "
                        + joinType + " JOIN " + table2;
                _currentHandleString += " ON ";
                // relationColumn holds pairs: even positions are tableName columns and odd
                // positions table2 columns. {Id, ParentId, Kind, Kind} gives
                // tableName.Id=table2.ParentId AND tableName.Kind=table2.Kind. The length must be
                // even, since index + 1 is read for each pair.
                for (int index = 0; index < relationColumn.Length; index += 2) {
                    _currentHandleString += tableName + "." + relationColumn[index] + "="
                        + table2 + "." + relationColumn[index + 1];
                    if (index + 2 != relationColumn.Length)
                        _currentHandleString += " AND ";
                }
                if (parameters != null) {
                    _currentHandleString += " WHERE ";
                    for (int index = 0; index < parameters.Length; index++) {
                        if (conditionOperator.ToUpper() == "LIKE") {
                            // Condition columns without a '.' are qualified with tableName; those
                            // containing '.' are used as given, so a table2 column must be written
                            // as table2.column.
                            if (!parameters[index].Contains("."))
                                _currentHandleString += tableName + "." + parameters[index] + " "
                                    + conditionOperator + " " + _prefix + index + " ";
                            else
                                _currentHandleString += parameters[index] + " "
                                    + conditionOperator + " " + _prefix + index + " ";
                        }
                        else {
                            if (!parameters[index].Contains("."))
                                _currentHandleString += tableName + "." + parameters[index] + " "
                                    + conditionOperator + " " + _prefix + index + " ";
                            else
                                _currentHandleString += parameters[index] + " "
                                    + conditionOperator + " " + _prefix + index + " ";
                        }
                        if (index != parameters.Length - 1)
                            _currentHandleString += combination + " ";
                        // LIKE values are wrapped in '%'; placeholders run from 0 upward.
                        if (conditionOperator.ToUpper() == "LIKE")
                            command.Parameters.Add(GetParameter(index.ToString(), "%" + parameterValues[index] + "%"));
                        else
                            command.Parameters.Add(GetParameter(index.ToString(), parameterValues[index]));
                    }
                }
                // After generated conditions appendCondition is appended with no space, so it must
                // start with its own space and AND or OR.
                if (appendCondition != null) {
                    if (parameters != null)
                        _currentHandleString += appendCondition;
                    else
                        _currentHandleString += " WHERE " + appendCondition;
                }
                // Paged output closes the derived table and filters RowNum with a zero-based
                // pageIndex: rowPerPage 20 and pageIndex 1 give BETWEEN 21 AND 40. Unpaged output
                // with a sort gets a plain ORDER BY on sortColumns as given.
                if (sortColumns != null && rowPerPage != 0) {
                    _currentHandleString += ") AS " + tableName + " WHERE ";
                    _currentHandleString += " RowNum BETWEEN " + (rowPerPage * pageIndex + 1) + " AND " + (rowPerPage * (pageIndex + 1));
                }
                else if (sortColumns != null)
                    _currentHandleString += " ORDER BY " + sortColumns;
                command.CommandText = _currentHandleString;
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;
                ds = new DataSet();
                // The result table is named resultName rather than after either joined table.
                dataAdapter.Fill(ds, resultName);
                // Restrictions are looked up under resultName.
                if (_existMappingFile && _loadMapping)
                    ConstituteRestriction(resultName, ds, queryColumns);
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
            return ds;
        }

        /// <summary>
        /// 执行存储过程并返回结果
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="parameters"></param>
        /// <param name="parameterValues"></param>
        /// <returns></returns>
        public DataSet ExecuteQueryProcedure(string procedureName, string[] parameters, object[] parameterValues) {
            // Runs a stored procedure and returns its result sets under the adapter's default
            // names (Table, Table1 and so on), with no mapping restrictions.
            DbConnection connection = _provider.GetConnection();
            try {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = procedureName;
                command.CommandType = CommandType.StoredProcedure;
                if (parameters != null) {
                    DbParameter sqlParameter;
                    for (int index = 0; index < parameters.Length; index++) {
                        sqlParameter = _provider.GetDbProviderFactory().CreateParameter();
                        sqlParameter.ParameterName = parameters[index];
                        sqlParameter.Value = parameterValues[index];
                        command.Parameters.Add(sqlParameter);
                    }
                }
                DbDataAdapter dataAdapter = _provider.GetDbProviderFactory().CreateDataAdapter();
                dataAdapter.SelectCommand = command;

                DataSet dsResult = new DataSet();
                dataAdapter.Fill(dsResult);
                // Output and return parameters are not read by this overload.
                return dsResult;
            }
            finally {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// 执行批量接收修改
        /// 注意：dataSet中必须包含主键，否则会报错
        /// </summary>
        /// <param name="dsChange"></param>
        public void AcceptChanges(DataSet dsChange, string tableName, string[] primaryKeys) {
            // updateAnyway true: each row is written through its own non-transactional call.
            AcceptChanges(dsChange, tableName, primaryKeys, true);
        }

        /// <summary>
        /// 执行批量接收修改
        /// 注意：dataSet中必须包含主键，否则会报错
        /// </summary>
        /// <param name="dsChange"></param>
        public void AcceptChanges(DataSet dsChange, string tableName, string[] primaryKeys, bool updateAnyway) {
            // updateAnyway false wraps the whole table in one transaction; true sends each row as
            // an independent statement, so a failure part way leaves the earlier rows written.
            if (!updateAnyway)
                BeginTransaction();
            string[] columns;
            object[] values;
            object[] keys;
            // Rows are handled in collection order; Unchanged and Detached rows fall to default
            // and are skipped. The DataSet's row states are not reset afterwards, so a second call
            // writes the same rows again.
            for (int row = 0; row < dsChange.Tables[tableName].Rows.Count; row++) {
                DataRow dsRow = dsChange.Tables[tableName].Rows[row];
                switch (dsRow.RowState) {
                    case DataRowState.Added:
                        // GetColumnsCount asks the database for the table's columns, and that
                        // count pairs with the DataTable's columns by position, so the DataTable
                        // must have at least as many columns in the same order.
                        columns = new string[GetColumnsCount(tableName)];
                        values = new object[columns.Length];
                        for (int cells = 0; cells < GetColumnsCount(tableName); cells++) {
                            columns[cells] = dsChange.Tables[tableName].Columns[cells].ColumnName;
                            // Inserts use the row's current values.
                            values[cells] = dsRow[cells];
                        }
                        if (!updateAnyway)
                            TransInsert(tableName, columns, values);
                        else
                            Insert(tableName, columns, values);
                        break;
                    case DataRowState.Deleted:
                        // Deleted rows have no current version, so key values are read from the
                        // Original version; key names match DataTable column names without regard
                        // to case.
                        keys = new object[primaryKeys.Length];
                        for (int cells = 0; cells < dsChange.Tables[tableName].Columns.Count; cells++) {
                            string columnName = dsChange.Tables[tableName].Columns[cells].ColumnName;
                            for (int key = 0; key < primaryKeys.Length; key++) {
                                if (columnName.ToUpper() == primaryKeys[key].ToUpper())
                                    keys[key] = dsRow[cells, DataRowVersion.Original];
                            }
                        }
                        if (!updateAnyway)
                            TransDelete(tableName, primaryKeys, keys);
                        else
                            Delete(tableName, primaryKeys, keys);
                        break;
                    case DataRowState.Modified:
                        // Every column is written back, keys included, with current values.
                        columns = new string[GetColumnsCount(tableName)];
                        values = new object[columns.Length];
                        keys = new object[primaryKeys.Length];
                        for (int cells = 0; cells < GetColumnsCount(tableName); cells++) {
                            columns[cells] = dsChange.Tables[tableName].Columns[cells].ColumnName;
                            values[cells] = dsRow[cells];
                            string columnName = dsChange.Tables[tableName].Columns[cells].ColumnName;
                            // The WHERE uses the Original key values, so a row whose key was
                            // edited still matches the stored record: Id changed from 5 to 6 gives
                            // SET ...,Id=6... WHERE Id = 5.
                            for (int key = 0; key < primaryKeys.Length; key++) {
                                if (columnName.ToUpper() == primaryKeys[key].ToUpper())
                                    keys[key] = dsRow[cells, DataRowVersion.Original];
                            }
                        }
                        if (!updateAnyway)
                            TransUpdate(tableName, columns, values, primaryKeys, keys);
                        else
                            Update(tableName, columns, values, primaryKeys, keys);
                        break;
                    default:
                        break;
                }
            }
            // Commits only when every row succeeded; a failing Trans* call has already rolled back
            // and closed the connection, and its exception skips this call.
            if (!updateAnyway)
                EndTransaction();
        }

        /// <summary>
        /// 获取分页数
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="rowPerPage"></param>
        /// <returns></returns>
        public int GetPageCount(string tableName, int rowPerPage) {
            // Needs the mapping to be loaded, because the sort columns come from its entry for
            // tableName.
            return GetPageCount(tableName, rowPerPage, _dataTableSection.DataTables[tableName].PaginationSortColumns);
        }

        /// <summary>
        /// 查询方法
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="queryColumns"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <param name="rowPerPage"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public DataSet Select(string tableName, string[] queryColumns, string[] conditionColumns,
            object[] conditionValues, int rowPerPage, int pageIndex) {
            // The paging sort order comes from the table's PaginationSortColumns entry in the
            // mapping.
            if (!_existMappingFile)
                throw new ApplicationException("mappingfile isn't existed");
            return Select(tableName, queryColumns, conditionColumns, conditionValues, rowPerPage, pageIndex, _dataTableSection.DataTables[tableName].PaginationSortColumns);
        }

        /// <summary>
        /// 批量更新变更
        /// </summary>
        /// <param name="dsChange"></param>
        public void AcceptChanges(DataSet dsChange) {
            // Each table is written separately with updateAnyway true, so no transaction spans
            // tables or rows.
            if (!_existMappingFile)
                throw new ApplicationException("mappingfile isn't existed");
            foreach (DataTable dt in dsChange.Tables) {
                // Primary keys for each table come from the mapping by table name.
                string[] primaryKeys = _dataTableSection.GetPrimaryKeys(dt.TableName);
                AcceptChanges(dsChange, dt.TableName, primaryKeys);
            }
        }

        /// <summary>
        /// Deletes a table's Deleted rows and, before that, those of its child tables listed in the
        /// mapping, recursing down the child chain. For each child entry it recurses when the
        /// parent table has deleted rows, then deletes the parent's own deleted rows by original
        /// key, through the shared transaction when updateAnyway is false.
        /// </summary>
        private void DeleteDataSet(DataSet dsChange, string tableName, string[] primaryKeys,bool updateAnyway) {
            // 先删除子表数据
            foreach (ChildTableElement childTables in _dataTableSection[tableName].ChildTables) {
                // GetChanges returns a copy holding only the Deleted rows of the parent table.
                DataRowCollection list = dsChange.Tables[tableName].GetChanges(DataRowState.Deleted).Rows;
                if (list.Count != 0) {
                    string[] childPrimaryKeys = _dataTableSection.GetPrimaryKeys(childTables.Name);
                    DeleteDataSet(dsChange, childTables.Name, childPrimaryKeys,updateAnyway);
                }
            }

            // 要删除父类表
            if (dsChange.Tables[tableName].GetChanges(DataRowState.Deleted) == null)
                return;
            // The deleted rows' values are read from their Original version below.
            DataRowCollection rows = dsChange.Tables[tableName].GetChanges(DataRowState.Deleted).Rows;
            object[] keys;
            foreach (DataRow row in rows) {
                keys = new object[primaryKeys.Length];
                for (int cells = 0; cells < dsChange.Tables[tableName].Columns.Count; cells++) {
                    string columnName = dsChange.Tables[tableName].Columns[cells].ColumnName;
                    for (int key = 0; key < primaryKeys.Length; key++) {
                        if (columnName.ToUpper() == primaryKeys[key].ToUpper())
                            keys[key] = row[cells, DataRowVersion.Original];
                    }
                }
                // Keys are matched to columns without regard to case, as in AcceptChanges.
                if (!updateAnyway)
                    TransDelete(tableName, primaryKeys, keys);
                else
                    Delete(tableName, primaryKeys, keys);
            }
        }

        /// <summary>
        /// 查找数据表（不带条件）
        /// </summary>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        public DataSet SearchNull(string[] tableNames) {
            // _loadMapping is turned off while the tables are collected and restored at the end;
            // restrictions are applied once on the merged DataSet for tableNames[0].
            _loadMapping = false;
            DataSet ds = new DataSet();
            foreach (string tableName in tableNames) {
                // Each table arrives as a schema-only DataSet and Merge adds it by name.
                ds.Merge(SelectNullTable(tableName));
            }
            // Restrictions run only with a mapping file.
            if (_existMappingFile)
                ConstituteRestriction(tableNames[0], ds, null);
            _loadMapping = true;
            return ds;
        }

        /// <summary>
        /// 查找数据表
        /// </summary>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        public DataSet Search(string[] tableNames) {
            // _loadMapping false keeps Select from applying restrictions to each single-table
            // DataSet; they are applied afterwards on the merged set, once per table name.
            _loadMapping = false;
            DataSet ds = new DataSet();
            foreach (string tableName in tableNames) {
                // Every row of each table is loaded, unordered.
                ds.Merge(Select(tableName, null, null, null));
            }
            if (_existMappingFile) {
                foreach (string tableName in tableNames) {
                    ConstituteRestriction(tableName, ds, null);
                }
            }
            // Restores the default so later Select calls apply restrictions again.
            _loadMapping = true;
            return ds;
        }

        /// <summary>
        /// 查找数据表-以某个表作为父类查询所有子类项
        /// </summary>
        /// <param name="tableNames"></param>
        /// <param name="conditionColumns"></param>
        /// <param name="conditionValues"></param>
        /// <returns></returns>
        public DataSet Search(string[] tableNames, string[] conditionColumns, object[] conditionValues) {
            // Requires the mapping, since the relations between the tables come from it.
            if (!_existMappingFile)
                throw new ApplicationException("mappingfile isn't existed");
            _loadMapping = false;
            DataSet ds = new DataSet();
            // The first name is the parent: it is filtered by the conditions, and every other
            // table is loaded only where its foreign keys match the parent keys of those filtered
            // rows.
            string tableName = tableNames[0];
            ds.Merge(Select(tableName, null, conditionColumns, conditionValues));
            foreach (string otherTableName in tableNames) {
                if (otherTableName != tableName) {
                    // Parent and child key columns come from the mapping relation between the two
                    // tables; the same conditions are passed to build the IN subqueries.
                    ds.Merge(SelectChild(tableName, otherTableName, conditionColumns, conditionValues,
                        _dataTableSection.GetParentColumns(tableName, otherTableName),
                        _dataTableSection.GetChildColumns(tableName, otherTableName)));
                }
            }
            // Applied directly, and only for tableNames[0], unlike Search(string[]).
            ConstituteRestriction(tableNames[0], ds, null);
            _loadMapping = true;
            return ds;
        }

        /// <summary>
        /// 构造数据集关系约束
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="dataSet"></param>
        /// <param name="columns"></param>
        public void ConstituteRestriction(string tableName, DataSet dataSet, string[] columns) {
            if (!_existMappingFile)
                throw new ApplicationException("mappingfile isn't existed");
            // The mapping section does the work; this method only checks that a mapping file was
            // loaded.
            _dataTableSection.ConstituteRestriction(tableName, dataSet, columns);
        }

        private void LoadDataTableSection(string mappingFilePath) {
            // The appSettings value is the file path; the file is opened as a configuration file
            // and its "dataTables" section is cast with as, so a section of another type gives
            // null.
            _dataTableSection =
                        GetDataMapping(ConfigurationManager.AppSettings[mappingFilePath]).
                            GetSection("dataTables") as DataTableSection;
        }

        /// <summary>
        /// 根据配置信息文件初始化配置信息
        /// </summary>
        /// <param name="fileName">配置信息文件</param>
        /// <returns></returns>
        private System.Configuration.Configuration GetDataMapping(string fileName) {
            // Inside a web request the path is mapped through the request's server, so a virtual
            // path becomes a physical one; otherwise it is made absolute against the current
            // working directory.
            if (HttpContext.Current != null)
                fileName = HttpContext.Current.Server.MapPath(fileName);
            else
                fileName = System.IO.Path.GetFullPath(fileName);

            // OpenMappedExeConfiguration reads the file like an application .config file, with no
            // user-level file layered on top.
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.ExeConfigFilename = fileName;
            return System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap,
                        System.Configuration.ConfigurationUserLevel.None);
        }

        /// <summary>
        /// 获取是否连接正确
        /// </summary>
        public bool IsCorrectConnection {
            // Opens a connection and turns any exception into false; the connection is closed
            // either way.
            get {
                DbConnection conn = _provider.GetConnection();
                try {
                    conn.Open();
                    return true;
                }
                catch (Exception) {
                    return false;
                }
                finally {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// 获取数据库连接
        /// </summary>
        /// <returns></returns>
        public DbConnection GetConnection() {
            // Hands out a provider connection that this class does not close; the caller must open
            // and dispose it.
            return _provider.GetConnection();
        }

        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        /// <returns></returns>
        public string GetConnectionString() {
            // Same string GetAccessColumns and GetAccessTables pass to their OleDbConnection.
            return _provider.ConnectionString;
        }
    }
}
