using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using ADLibrary;
using GeneralLib;
using GeneralLib.ADUtil;
using GeneralLib.DesktopControls;
using SelfServiceComman;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The project's Samba AD DC (stubs/ad/start-dc.sh): when it is not running, put back to its seeded state and
    /// started for the test run, and stopped (by its PID) when the collection ends; a DC already running is used as it is.
    /// Test classes that need AD join [Collection(SambaDC.Collection)].
    /// </summary>
    public class SambaDC : IDisposable
    {
        readonly bool started;

        public const string Collection = "Samba AD DC";
        public const string Scope = "DC=ssp,DC=test";
        public const string Users = "CN=Users,DC=ssp,DC=test";

        public SambaDC()
        {
            if (Run("status") != 0)
            {
                Run("reset", true);
                started = true;
            }
        }

        public void Dispose()
        {
            if (started) Run("stop", true);
        }

        public static ScopeManagement NewScope(string username = @"SSP\Administrator", string password = "Passw0rd!x")
        {
            var scope = new ScopeManagement { DomainName = "ssp.test", Scope = Scope, ScopeName = "ssp.test", Username = username, Password = password };
            scope.DomainControllers.Add("127.0.0.1");
            return scope;
        }

        /// <summary>Binds as the given account with the given password (a credentials check, as the product does it).</summary>
        public static void Bind(string username, string password)
        {
            using (var entry = new DirectoryEntry("LDAP://127.0.0.1/" + Scope, username, password))
            {
                entry.RefreshCache();
            }
        }

        public static string Read(string dn, string attribute)
        {
            using (var root = new DirectoryEntry("LDAP://127.0.0.1/" + Scope, @"SSP\Administrator", "Passw0rd!x"))
            using (var search = new DirectorySearcher(root, "(distinguishedName=" + dn + ")", new[] { attribute }))
            {
                var values = search.FindOne().Properties[attribute];
                return values == null ? null : string.Join(";", values.Cast<object>());
            }
        }

        /// <summary>objectGUID of a user (or a group), read with samba-tool (Mono's System.DirectoryServices cannot read GUID bytes).</summary>
        public static string ObjectGuid(string name, string kind = "user")
        {
            var info = new ProcessStartInfo("samba-tool", kind + " show " + name + " -H ldap://127.0.0.1 -U Administrator%Passw0rd!x -W SSP --attributes=objectGUID")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Split('\n').Single(l => l.StartsWith("objectGUID: ")).Substring(12).Trim();
            }
        }

        static int Run(string command, bool mustSucceed = false)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "stubs", "ad", "start-dc.sh")))
            {
                dir = dir.Parent;
            }
            if (dir == null) throw new FileNotFoundException("stubs/ad/start-dc.sh not found above " + AppDomain.CurrentDomain.BaseDirectory);
            var info = new ProcessStartInfo("bash", "\"" + Path.Combine(dir.FullName, "stubs", "ad", "start-dc.sh") + "\" " + command)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (mustSucceed && process.ExitCode != 0) throw new InvalidOperationException("start-dc.sh " + command + " failed: " + output);
                return process.ExitCode;
            }
        }
    }

    [CollectionDefinition(SambaDC.Collection)]
    public class SambaDCCollection : ICollectionFixture<SambaDC>
    {
    }

    [Collection(SambaDC.Collection)]
    public class ADLibraryTests
    {
        const string AliceDn = "CN=Alice Anders," + SambaDC.Users;
        const string BobDn = "CN=Bob Builder," + SambaDC.Users;
        const string CarolDn = "CN=Carol Cooper," + SambaDC.Users;

        [Fact]
        public void CheckScopeStatus_ConnectsToTheScopesDc()
        {
            var progress = new List<string>();
            Assert.True(ADCommonMethods.CheckScopeStatus(SambaDC.NewScope(), text => progress.Add(text), out string message));
            Assert.Equal("Connected to Dc 127.0.0.1", message);
            Assert.Equal("Connected Dc: 127.0.0.1", progress.Last());
        }

        [Fact]
        public void CheckScopeStatus_FailsWithTheWrongPassword()
        {
            Assert.False(ADCommonMethods.CheckScopeStatus(SambaDC.NewScope(@"SSP\bob", "wrong"), null, out string message));
            Assert.Contains("Invalid Credentials", message);
            SambaDC.Bind(@"SSP\bob", "BobPassw0rd!"); // resets bob's bad-password count (lockout threshold 3)
        }

        [Fact]
        public void GetConnectedDC_ReturnsTheDcThatAnswers()
        {
            ADCommonMethods.ScopesWithConnectedDC.Clear();
            Assert.Equal("127.0.0.1", ADCommonMethods.GetConnectedDC(SambaDC.NewScope("Administrator@ssp.test"), out string message));
            Assert.Equal("127.0.0.1", ADCommonMethods.ScopesWithConnectedDC[SambaDC.Scope.ToLower()]);
        }

        [Fact]
        public void GetConnectedDC_FailsWithTheWrongPassword()
        {
            ADCommonMethods.ScopesWithConnectedDC.Clear();
            Assert.Equal(string.Empty, ADCommonMethods.GetConnectedDC(SambaDC.NewScope(@"SSP\bob", "wrong"), out string message));
            Assert.Contains("Invalid Credentials", message);
            Assert.Empty(ADCommonMethods.ScopesWithConnectedDC);
            SambaDC.Bind(@"SSP\bob", "BobPassw0rd!");
        }

        [Fact]
        public void GetUserDn_FindsSeededUserAndNullForUnknown()
        {
            using (var root = ADCommonMethods.GetDirectoryEntry(SambaDC.NewScope(), out string message))
            {
                Assert.Equal(AliceDn, ADCommonMethods.GetUserDn("alice", root, out message));
                Assert.Equal(AliceDn, ADCommonMethods.GetUserDn(@"SSP\alice", root, out message));
                Assert.Equal(AliceDn, ADCommonMethods.GetUserDn("alice@ssp.test", root, out message));
                Assert.Null(ADCommonMethods.GetUserDn("nobody", root, out message));
            }
        }

        [Fact]
        public void GetObjectsCount_CountsTheDomainsUsers()
        {
            // Administrator, Guest, krbtgt, dns-sspdc and the seeded alice, bob, carol
            Assert.Equal(7, ADCommonMethods.GetObjectsCount(ObjectType.User, SambaDC.NewScope()));
        }

        [Fact]
        public void GetDNFromObjectGuid_MapsTheGuidToTheUsersDnAndClass()
        {
            DomainSettings.ConfiguredScopes = new Dictionary<string, ScopeManagement> { { SambaDC.Scope.ToLower(), SambaDC.NewScope() } };
            var guid = SambaDC.ObjectGuid("alice");
            Assert.Equal(AliceDn, ADCommonMethods.GetDNFromObjectGuid(new List<string> { guid }, SambaDC.Scope)[guid]);
            Assert.Equal("user", ADCommonMethods.GetobjectClassAndDNFromObjectGuid(new List<string> { guid }, SambaDC.Scope)[AliceDn]);
        }

        [Fact]
        public void GetAllComputers_ListsTheSeededComputerAndTheDc()
        {
            var table = ADCommonMethods.GetAllComputers(SambaDC.NewScope(), SambaDC.Scope);
            Assert.Equal(new[] { "PC01", "SSPDC" }, table.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["cn"]).OrderBy(x => x));
            Assert.Contains(table.Rows.Cast<System.Data.DataRow>(), r => (string)r["distinguishedname"] == "CN=PC01,CN=Computers," + SambaDC.Scope);
        }

        [Fact]
        public void LoadSchemaAttributes_ReadsTheUserClassFromTheSchema()
        {
            // the scope as the admin console saves it (Config/Domains.xml beside GeneralLib.dll)
            Directory.CreateDirectory(GeneralVariables.GetConfigDirectory);
            var settings = new DomainSettings();
            settings.Scopes.Add(SambaDC.NewScope());
            Assert.True(settings.Save());

            var attributes = ADCommonMethods.LoadSchemaAttributes(SambaDC.Scope, ObjectType.User, out string message);
            Assert.Equal(string.Empty, message);
            // mandatory ones (also of the super and auxiliary classes) before the optional ones
            // spelled as the schema's lDAPDisplayName (what ActiveDirectorySchemaProperty.Name gives on Windows)
            Assert.True(attributes.IndexOf("objectClass") >= 0 && attributes.IndexOf("objectClass") < attributes.IndexOf("givenName"));
            Assert.True(attributes.IndexOf("sAMAccountName") >= 0 && attributes.IndexOf("sAMAccountName") < attributes.IndexOf("mail"));
            Assert.Equal(attributes.Count, attributes.Distinct(StringComparer.OrdinalIgnoreCase).Count());
        }

        [Fact]
        public void Unlock_ClearsCarolsLockout()
        {
            for (var i = 0; i < 3; i++) // locked out when seeded; again, should a run before have unlocked her
            {
                Assert.ThrowsAny<Exception>(() => SambaDC.Bind(@"SSP\carol", "wrong"));
            }
            Assert.ThrowsAny<Exception>(() => SambaDC.Bind(@"SSP\carol", "CarolPassw0rd!"));
            Assert.True(ADCommonMethods.Unlock(CarolDn, SambaDC.NewScope(), out string message), message);
            Assert.Equal("Account unlocked successfully!", message);
            SambaDC.Bind(@"SSP\carol", "CarolPassw0rd!");
        }

        [Fact]
        public void UpdateObject_WritesAnAttributeThatASearchReadsBack()
        {
            DomainSettings.ConfiguredScopes = new Dictionary<string, ScopeManagement> { { SambaDC.Scope.ToLower(), SambaDC.NewScope() } };
            var text = "desk 4, " + Guid.NewGuid();
            var result = ADObjectCreationUtil.UpdateObject(BobDn, new Dictionary<string, object> { { "description", text } },
                AttributeUpdationMode.Write, SambaDC.Scope, out bool success, AuditType.HDObjectUpdate, string.Empty, out string message);
            Assert.Equal("USER_PROFILE_UPDATED", result);
            Assert.True(success);
            Assert.Equal(text, SambaDC.Read(BobDn, "description"));
        }

        [Fact]
        public void UpdateObject_AddsTheUserToAGroupAndRemovesHer()
        {
            DomainSettings.ConfiguredScopes = new Dictionary<string, ScopeManagement> { { SambaDC.Scope.ToLower(), SambaDC.NewScope() } };
            var result = ADObjectCreationUtil.UpdateObject(CarolDn, new Dictionary<string, object> { { "member", "distinguishedname=CN=Cert Publishers," + SambaDC.Users } },
                AttributeUpdationMode.Write, SambaDC.Scope, out bool success, AuditType.HDObjectUpdate, string.Empty, out string message);
            Assert.Equal("USER_PROFILE_UPDATED", result);
            Assert.Contains(CarolDn, SambaDC.Read("CN=Cert Publishers," + SambaDC.Users, "member"));
            ADObjectCreationUtil.UpdateObject(CarolDn, new Dictionary<string, object> { { "member", "yourvalue:CN=Cert Publishers," + SambaDC.Users } },
                AttributeUpdationMode.Write, SambaDC.Scope, out success, AuditType.HDObjectUpdate, string.Empty, out message);
            Assert.DoesNotContain(CarolDn, SambaDC.Read("CN=Cert Publishers," + SambaDC.Users, "member") ?? string.Empty);
        }

        [Fact]
        public void UpdateObject_ReportsTheErrorOfAFailedCommit()
        {
            DomainSettings.ConfiguredScopes = new Dictionary<string, ScopeManagement> { { SambaDC.Scope.ToLower(), SambaDC.NewScope() } };
            var result = ADObjectCreationUtil.UpdateObject(BobDn, new Dictionary<string, object> { { "noSuchAttribute", "x" } },
                AttributeUpdationMode.Write, SambaDC.Scope, out bool success, AuditType.HDObjectUpdate, string.Empty, out string message);
            Assert.NotEqual("USER_PROFILE_UPDATED", result);
            Assert.False(success);
        }

        [Fact]
        public void ResetPassword_ReportsTheSetPasswordCallMonoLacks()
        {
            Assert.False(ADCommonMethods.ResetPassword(AliceDn, "N3wPassw0rd!", SambaDC.NewScope(), PasswordChangeOptions.ChangeAtLogon, out string message));
            Assert.Contains("not implemented", message);
            SambaDC.Bind(@"SSP\alice", "AlicePassw0rd!");
        }

        [Fact]
        public void EnableDisableAcc_SetsAndClearsTheDisabledFlag()
        {
            Assert.True(ADCommonMethods.EnableDisableAcc(BobDn, false, SambaDC.NewScope(), out string message), message);
            Assert.Equal(2, int.Parse(SambaDC.Read(BobDn, "userAccountControl")) & 2);
            Assert.True(ADCommonMethods.EnableDisableAcc(BobDn, true, SambaDC.NewScope(), out message), message);
            Assert.Equal(0, int.Parse(SambaDC.Read(BobDn, "userAccountControl")) & 2);
        }

        [Fact]
        public void GetAttributeValue_ReadsTheUsersAttribute()
        {
            DomainSettings.ConfiguredScopes = new Dictionary<string, ScopeManagement> { { SambaDC.Scope.ToLower(), SambaDC.NewScope() } };
            Assert.Equal("alice@ssp.test", ADCommonMethods.GetAttributeValue("alice", SambaDC.Scope, "mail", out string message));
        }

        [Fact]
        public void LoadTemplateWithValues_FillsTheTemplateWithTheUsersValues()
        {
            DomainSettings.ConfiguredScopes = new Dictionary<string, ScopeManagement> { { SambaDC.Scope.ToLower(), SambaDC.NewScope() } };
            var tab = new ADPropertiesTabConfig { Name = "General" };
            tab.AdPropertyParams.Add(new ADPropertyParameters { LdapName = "givenName" });
            tab.AdPropertyParams.Add(new ADPropertyParameters { LdapName = "mail" });
            var template = new ADPropertiesTemplate { AccType = ObjectType.User };
            template.AdPropertyTabs.Add(tab);
            template = ADCommonMethods.LoadTemplateWithValues("alice", SambaDC.Scope, template, out string message);
            Assert.Equal("alice", template.Name);
            Assert.Equal(new object[] { "Alice", "alice@ssp.test" }, tab.AdPropertyParams.Select(p => p.Value));
        }

        [Fact]
        public void LogOnName_FindsTheUserByAttribute()
        {
            Assert.Equal(new[] { "bob" }, ADCommonMethods.LogOnName(SambaDC.NewScope(), "mail", "bob@ssp.test", out string message));
        }

        [Fact]
        public void GetPolicies_ReadsTheSeededPso()
        {
            var policy = ADCommonMethods.GetPolicies(SambaDC.NewScope()).Single();
            Assert.Equal("HelpDeskPolicy", policy.PolicyName);
            Assert.Equal(10, policy.MinPasswordLength);
            Assert.Equal(new[] { "CN=HelpDesk," + SambaDC.Users }, policy.AppliedObjs);
        }

        [Fact]
        public void GetResolvedPolicy_IsThatOfTheGivenUser()
        {
            Assert.Equal("CN=HelpDeskPolicy,CN=Password Settings Container,CN=System," + SambaDC.Scope, ADCommonMethods.GetResolvedPolicy(BobDn, SambaDC.NewScope()));
            Assert.Equal("Default Domain Policy", ADCommonMethods.GetResolvedPolicy(CarolDn, SambaDC.NewScope()));
        }

        [Fact]
        public void GetLocalScopeManagement_IsNullWithoutACurrentDomain()
        {
            Assert.Null(ADCommonMethods.GetLocalScopeManagement());
        }
    }
}
