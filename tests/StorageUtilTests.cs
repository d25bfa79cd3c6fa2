using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GeneralLib;
using SelfServiceComman;
using StorageUtil;
using Xunit;

// Test classes share process-wide state (the config folder GeneralVariables points at, DbUtil.DatabaseInstance, the
// HKCR install key, the in-process service): run the collections one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A temporary configuration folder holding the DB settings of the file system edition; put back on Dispose.
    /// </summary>
    internal sealed class FileEditionConfig : IDisposable
    {
        private static readonly FieldInfo exeDirectory = typeof(GeneralVariables).GetField("exeDirectory", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly object previous = exeDirectory.GetValue(null);
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ssp-config-" + Guid.NewGuid().ToString("N"));

        public FileEditionConfig()
        {
            exeDirectory.SetValue(null, Root);
            Directory.CreateDirectory(SSCommanVariables.GetConfigDirectory);
            DBManagement db = new DBManagement();
            db.Edition = DBEdition.FileSystem;
            SSCommonMethods.SaveSettings(db.GetXmlStringFromInstance(), DBVariables.DataBaseSettingFile);
            DbUtil.DatabaseInstance = null;
        }

        public void Dispose()
        {
            exeDirectory.SetValue(null, previous);
            DbUtil.DatabaseInstance = null;
            Directory.Delete(Root, true);
        }
    }

    [Collection("FileEdition")]
    public class StorageUtilTests
    {
        [Fact]
        public void FileEdition_InsertNumbersTokensAndUpdateChangesOnlyTheMatchingRow()
        {
            using (new FileEditionConfig())
            {
                string msg;
                Func<string, Dictionary<string, string>> row = user => new Dictionary<string, string>
                {
                    { DBVariables.Table, DBVariables.tokenData }, { DBVariables.UserName, user }, { DBVariables.Status, "Open" }
                };
                int first = (int)DbUtil.InsertAndReturnIdentity(DBVariables.tokenData, row("alice"), out msg);
                int second = (int)DbUtil.InsertAndReturnIdentity(DBVariables.tokenData, row("bob's"), out msg);
                Assert.Equal(first + 1, second);

                var update = new Dictionary<string, string> { { DBVariables.Table, DBVariables.tokenData }, { DBVariables.Status, "Closed" } };
                Assert.True(DbUtil.UpdateCommon(DBVariables.tokenData, update, DBVariables.Token, second.ToString(), out msg));

                var table = DMUtil.GetDataFromFile(DBVariables.tokenData, out msg);
                Assert.False(table.Columns.Contains(DBVariables.Table));
                Assert.Equal("Open", table.Select(DBVariables.Token + " = " + first)[0][DBVariables.Status]);
                Assert.Equal("Closed", table.Select(DBVariables.Token + " = " + second)[0][DBVariables.Status]);
                Assert.Equal("bob's", table.Select(DBVariables.Token + " = " + second)[0][DBVariables.UserName]);

                Assert.False(DbUtil.UpdateCommon(DBVariables.enrollData, update, DBVariables.UserName, "alice", out msg));
            }
        }

        [Fact]
        public void FileEdition_DeleteDataBaseRemovesTheTableFilesOnly()
        {
            using (new FileEditionConfig())
            {
                string msg;
                var row = new Dictionary<string, string> { { "TableName", DBVariables.auditData }, { DBVariables.UserName, "alice" } };
                Assert.True(DbUtil.InsertCommon(DBVariables.auditData, row, out msg));
                Assert.True(File.Exists(DMUtil.GetFilePath(DBVariables.auditData)));

                DbUtil.DeleteDataBase();
                Assert.False(File.Exists(DMUtil.GetFilePath(DBVariables.auditData)));
                Assert.Equal(0, DMUtil.GetDataFromFile(DBVariables.auditData, out msg).Rows.Count);
                Assert.True(File.Exists(Path.Combine(SSCommanVariables.GetConfigDirectory, DBVariables.DataBaseSettingFile)));
            }
        }

        [Fact]
        public void SqlEdition_QueriesTakeTheTableFromEveryKeySpellingAndQuoteValues()
        {
            var audit = new Dictionary<string, string> { { "TableName", DBVariables.auditData }, { DBVariables.UserName, "o'neil" }, { DBVariables.Message, null } };
            Assert.Equal("INSERT INTO [" + DBVariables.auditData + "] ([UserName], [Message]) VALUES ('o''neil', NULL)", DMUtil.GetDBInsertQuery(audit));

            var enroll = new Dictionary<string, string> { { DBVariables.enrollData, DBVariables.enrollData }, { DBVariables.Data, "x" } };
            Assert.Equal("UPDATE [" + DBVariables.enrollData + "] SET [Data] = 'x' WHERE [UserName] = 'o''neil'",
                DMUtil.GetDBUpdateQuery(enroll, DBVariables.UserName, "o'neil"));

            var install = new Dictionary<string, string> { { DBVariables.tblName, DBVariables.InstallationSettings }, { DBVariables.TokCnt, "0" } };
            Assert.StartsWith("INSERT INTO [" + DBVariables.InstallationSettings + "] ([" + DBVariables.TokCnt + "])", DMUtil.GetDBInsertQuery(install));
        }
    }
}
