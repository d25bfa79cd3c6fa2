/*
 * Defines plain data holders for the self-service program: scope and connection details, question
 * and answer pairs, key and value entries, email request fields and password policy settings. None
 * of the types has behaviour beyond storing values. GlobalVariables keeps one process-wide set of
 * connection and session values in static fields. WebGlobalVars carries the same values as
 * instance fields, so each instance holds its own copy. Constructors mostly turn null strings into
 * empty ones.
 */
using System;
using System.Collections.Generic;
using System.Xml .Linq ;
using System .Data;
using System .IO ;
using System .Security .Cryptography ;
using System .Net .Mail;
using System .Net .Sockets ;
using System .Resources ;
using System .Reflection ;
using System .Runtime .CompilerServices ;


namespace SelfServiceComman
{
     /// <summary>
     /// Describes one managed scope: its domain, name, managed scope string, user, domain
     /// controller and admin list. There is no constructor, so every string starts as null. Admins
     /// also stays null until a caller assigns a list, so adding to it on a fresh instance throws.
     /// </summary>
     public class ScopeInfo
    {
        #region  Variables 
       
       private string _Domain;
       private string _ScopeName;
       private string _ManagedScope;
       private string _UserName;
       private string _DomainController;
       private List<string> _Admins;

        #endregion
       #region Public Method and Property

       public string DomainName
       {
           get { return _Domain; }
           set { _Domain = value; }
       }
       public string ScopeName
       {
           get { return _ScopeName; }
           set { _ScopeName = value; }
       }
       public string ManagedScope
       {
           get { return _ManagedScope; }
           set { _ManagedScope = value; }
       }
       public string UserName
       {
           get { return _UserName; }
           set { _UserName = value; }
       }

       public string DomainController
       {
           get { return _DomainController; }
           set { _DomainController = value; }
       }
       public List<string> Admins
       {
           get { return _Admins; }
           set { _Admins = value; }
       }
      
       #endregion
    }
    /// <summary>
    /// Pairs one question with its answer. Both start as null because nothing initializes them.
    /// </summary>
    public class QuestionsAnswers
    {
        #region  Variables 
       
       private string _Question ;
       private string _Answer ;

        #endregion
       #region Public Method and Property
       public string Question
       {
           get { return _Question ; }
           set { _Question  = value; }
       }
       public string Answer
       {
           get { return _Answer  ; }
           set { _Answer  = value; }
       }
      
       #endregion
    }
    /// <summary>
    /// The Serializable attribute lets standard .NET serializers save instances.
    /// </summary>
    [Serializable]
    public class LKeysValues
    {
        /// <summary>
        /// Key and Value start empty rather than null, so a new entry can be compared or written
        /// out at once. DynamicValue is left at 0.
        /// </summary>
        public LKeysValues ()
        {
            Key = string.Empty;
            Value = string.Empty;
        }
        public string Key;
        public string Value;
        public int DynamicValue;

    }
    public class EmailObject
    {
        /// <summary>
        /// Only the string fields and emailAction get explicit starting values. InterfaceType,
        /// action, Token and selfservice keep their type defaults: the zero value of each enum, 0
        /// and false.
        /// </summary>
        public EmailObject ()
        {
            Username = string.Empty ;
            ComputerName = string.Empty;
            password = string.Empty ;
            ScopeDn = string.Empty;
            emailAction = EmailAction.None ;
        }
        public string Username;
        public string ComputerName;
        public ClientInterface InterfaceType;
        public SSActions action;
        public int Token;
        public string ScopeDn;
        public string password ;
        public bool  selfservice ;
        public  EmailAction emailAction;
       
    }

    /// <summary>
    /// All state here lives in static fields, so every part of the process reads and writes one
    /// shared copy. A change made in one place is seen everywhere else.
    /// </summary>
    public class GlobalVariables
    {
        /// <summary>
        /// This runs once, before the first use of any static member. The ints and bools it sets
        /// already hold these defaults. The real effect is that the strings become empty instead of
        /// null and the theme starts as Gray.
        /// </summary>
        static GlobalVariables()
        {
            ManagementIndex = 0;
            IsCurrentDomain = false;
            ConfigIndex = 0;
            ConnectedScope = string.Empty;
            ConnectedScopeName = string.Empty;
            ConnectedDomain = string.Empty;
            IsAdDomain = false;
            HasManyScopes = false;
            ConnectedServer = string.Empty;
            CurrentTheme = GeneralLib.Export.ASNThemes.Gray;
            UserName = string.Empty;
            Password = string.Empty;
            HasSelfService = false;
            IsRegister = false;
            IsHDReqMemeber = false;

        }

        /// <summary>
        /// Creating an instance does nothing, because the class holds no instance data. Every value
        /// is reached through the type itself.
        /// </summary>
        public GlobalVariables()
        {
        }

        public static int ManagementIndex;
        public static bool IsCurrentDomain;
        public static string ConnectedScope;
        public static string ConnectedScopeName;
        public static string ConnectedDomain;
        public static bool HasManyScopes;
        public static int ConfigIndex;
        public static GeneralLib.Export.ASNThemes CurrentTheme;
        public static string ConnectedServer;
        public static bool IsAdDomain;
        public static string UserName;
        public static string Password;
        public static bool HasSelfService;
        public static bool IsRegister;
        public static bool IsHDReqMemeber;
    }
    /// <summary>
    /// This mirrors GlobalVariables with instance fields. Each holder therefore keeps separate
    /// connection and session values instead of sharing the static ones.
    /// </summary>
    public class WebGlobalVars
    {
     /// <summary>
     /// Strings become empty and the theme starts as Gray, matching the static defaults. The int
     /// and bool fields keep their zero and false defaults, as they do in the static class.
     /// </summary>
     public WebGlobalVars()
        {
            ConnectedScopeName = string.Empty;
            ConnectedScope = string.Empty;
            ConnectedDomain = string.Empty;
            CurrentTheme = GeneralLib.Export.ASNThemes.Gray;
            ConnectedServer = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
        }
        public int ManagementIndex;
        public bool IsCurrentDomain;
        public string ConnectedScopeName;
        public string ConnectedScope;
        public string ConnectedDomain;
        public bool HasManyScopes;
        public int ConfigIndex;
        public GeneralLib.Export.ASNThemes CurrentTheme;
        public string ConnectedServer;
        public bool IsAdDomain;
        public string UserName;
        public string Password;
        public bool HasSelfService;
        public bool IsRegister;
        public bool IsHDReqMemeber;
    }
    /// <summary>
    /// Holds one password policy. Public fields sit alongside private fields that are wrapped by
    /// properties.
    /// </summary>
    public class PasswordPolicyInfo
    {
        /// <summary>
        /// Both lists are created empty, so callers can add entries right away. PolicyName and
        /// Description are not set here and stay null. The numeric and flag settings start at 0 and
        /// false until assigned.
        /// </summary>
        public PasswordPolicyInfo()
        {
            passwordInfo = string.Empty;
            ADSPath = string.Empty;
            AppliedObjs = new System.Collections.Generic.List<string>();
            RemovedObjs = new System.Collections.Generic.List<string>();
        }
        #region  Variables 
       public string ADSPath;
       public string passwordInfo;
       /// <summary>
       /// AppliedObjs and RemovedObjs are separate lists. An entry in one is not taken out of the
       /// other by anything in this class.
       /// </summary>
       public System.Collections.Generic.List<string> AppliedObjs;
       public System.Collections.Generic.List<string> RemovedObjs;
       private string _PolicyName;
       private bool _ReversibleEncryption;
       /// <summary>
       /// Precedence, the history length, the length and age limits and the lockout values are
       /// stored as plain ints. No range checks are made, so any value, including negatives, is
       /// accepted.
       /// </summary>
       private int _Precedence;
       private int _PasswordHistoryLength;
       private bool _PasswordComplexity;
       private int _MinPasswordLength;
       private int _MinPasswordAge;
       private int _MaxPasswordAge;
       private int _LockoutThreshold ;
       private int  _LockoutObservation ;
       private int _LockoutDuration;
       private string _Description ;
        #endregion
       #region Public Method and Property
       public string PolicyName
       {
           get { return _PolicyName; }
           set { _PolicyName = value; }
       }
       public bool ReversibleEncryption
       {
           get { return _ReversibleEncryption; }
           set { _ReversibleEncryption = value; }
       }
       public int Precedence
       {
           get { return _Precedence; }
           set { _Precedence = value; }
       }
       public int PasswordHistoryLength
       {
           get { return _PasswordHistoryLength; }
           set { _PasswordHistoryLength = value; }
       }
       public bool PasswordComplexity
       {
           get { return _PasswordComplexity; }
           set { _PasswordComplexity = value; }
       }
       public int MinPasswordLength
       {
           get { return _MinPasswordLength; }
           set { _MinPasswordLength = value; }
       }
       public int MinPasswordAge
       {
           get { return _MinPasswordAge; }
           set { _MinPasswordAge = value; }
       }
       public int MaxPasswordAge
       {
           get { return _MaxPasswordAge; }
           set { _MaxPasswordAge = value; }
       }
       public int LockoutThreshold
       {
           get { return _LockoutThreshold; }
           set { _LockoutThreshold = value; }
       }
       public int LockoutObservation
       {
           get { return _LockoutObservation ; }
           set { _LockoutObservation  = value; }
       }
       public int LockoutDuration
       {
           get { return _LockoutDuration; }
           set { _LockoutDuration = value; }
       }
       public string Description
       {
           get { return _Description ; }
           set { _Description  = value; }
       }
       #endregion
    }
}
