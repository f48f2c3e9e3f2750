/*
 * Maps four package-setting stored procedures onto methods of a LINQ to SQL DataContext, with two
 * row types for the result sets. Each method hands its arguments to ExecuteMethodCall, which reads
 * the procedure and parameter types from the attributes on that method. The two count procedures
 * also hand back values through ref parameters, copied from the result after the call, while their
 * int return is the procedure's return status.
 */
namespace FentaTix.ExtensionsManagement
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Reflection;

    /// <summary>
    /// LINQ to SQL data context of the extensions management's package settings.
    /// </summary>
    [Database(Name = "fentatix")]
    public partial class ExtensionsManagementDataContext : DataContext
    {
        /// <summary>
        /// Static so every context shares one attribute mapping, and the mapping built from this
        /// file's attributes is not rebuilt for each new instance.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();

        public ExtensionsManagementDataContext(string connection) :
            base(connection, mappingSource)
        {
        }

        /// <summary>
        /// With no Name on [Parameter], LINQ to SQL names each SQL parameter after the C# one, so
        /// renaming portalID, count or settingKey changes what the procedure receives.
        /// </summary>
        [Function(Name = "dbo.sp_FentaTixPackageSettingCountGetbyPortalID")]
        public int sp_FentaTixPackageSettingCountGetbyPortalID([Parameter(DbType = "Int")] Nullable<int> portalID, [Parameter(DbType = "Int")] ref Nullable<int> count, [Parameter(DbType = "NVarChar(256)")] string settingKey)
        {
            // GetCurrentMethod lets LINQ to SQL find this method's attributes; the arguments are
            // matched to its parameters by position, so their order must follow the signature.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, count, settingKey);
            // Index 1 is count, the second parameter; the value passed in only goes to the
            // procedure, and the caller sees the procedure's output only through this copy.
            count = ((Nullable<int>)(result.GetParameterValue(1)));
            return ((int)(result.ReturnValue));
        }

        [Function(Name = "dbo.sp_FentaTixPackageSettingGetByKey")]
        public ISingleResult<sp_FentaTixPackageSettingGetByKeyResult> sp_FentaTixPackageSettingGetByKey([Parameter(DbType = "Int")] Nullable<int> portalID, [Parameter(DbType = "NVarChar(256)")] string settingKey)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, settingKey);
            // A LINQ to SQL result like this can be enumerated only once; a second pass throws.
            return ((ISingleResult<sp_FentaTixPackageSettingGetByKeyResult>)(result.ReturnValue));
        }

        [Function(Name = "dbo.sp_FentaTixPackageSettingValueCountGetbyPortalID")]
        public int sp_FentaTixPackageSettingValueCountGetbyPortalID([Parameter(DbType = "Int")] Nullable<int> portalID, [Parameter(DbType = "Int")] Nullable<int> settingID, [Parameter(DbType = "Int")] ref Nullable<int> count, [Parameter(DbType = "Int")] ref Nullable<int> returnSettingID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, settingID, count, returnSettingID);
            // Indexes 2 and 3 are the two ref parameters, count and returnSettingID, read back the
            // same way.
            count = ((Nullable<int>)(result.GetParameterValue(2)));
            returnSettingID = ((Nullable<int>)(result.GetParameterValue(3)));
            return ((int)(result.ReturnValue));
        }

        [Function(Name = "dbo.sp_FentaTixPackageGetSettingKeyValueBySettingID")]
        public ISingleResult<sp_FentaTixPackageGetSettingKeyValueBySettingIDResult> sp_FentaTixPackageGetSettingKeyValueBySettingID([Parameter(DbType = "Int")] Nullable<int> portalID, [Parameter(DbType = "Int")] Nullable<int> settingID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), portalID, settingID);
            return ((ISingleResult<sp_FentaTixPackageGetSettingKeyValueBySettingIDResult>)(result.ReturnValue));
        }
    }

    public partial class sp_FentaTixPackageSettingGetByKeyResult
    {
        private int _FentaTixPackageSettingID;

        private Nullable<bool> _IsActive;

        [Column(Storage = "_FentaTixPackageSettingID", DbType = "Int NOT NULL")]
        public int FentaTixPackageSettingID
        {
            get { return this._FentaTixPackageSettingID; }
            set { this._FentaTixPackageSettingID = value; }
        }

        /// <summary>
        /// Nullable because the Bit column may be NULL, so readers get three cases, not just true
        /// and false.
        /// </summary>
        [Column(Storage = "_IsActive", DbType = "Bit")]
        public Nullable<bool> IsActive
        {
            get { return this._IsActive; }
            set { this._IsActive = value; }
        }
    }

    public partial class sp_FentaTixPackageGetSettingKeyValueBySettingIDResult
    {
        private string _SettingKey;

        private string _SettingValue;

        [Column(Storage = "_SettingKey", DbType = "NVarChar(256)")]
        public string SettingKey
        {
            get { return this._SettingKey; }
            set { this._SettingKey = value; }
        }

        [Column(Storage = "_SettingValue", DbType = "NVarChar(MAX)")]
        public string SettingValue
        {
            get { return this._SettingValue; }
            set { this._SettingValue = value; }
        }
    }
}
