using SelfServiceComman;

namespace SydaVan
{
    /// <summary>
    /// Storage file (file system edition) that TokenManagement names for token inserts and updates: the token table's file,
    /// the one StorageUtil.F_TokenManagement reads.
    /// </summary>
    public static class DBLayerCall
    {
        public const string Tokens = DBVariables.tokenData;
        public const string UpdateToken = DBVariables.tokenData;
    }
}
