// Stand-in for Microsoft.Web.Administration (IIS 7+ management API, not served for this platform): a small working
// replacement with only the members GeneralLib.WebServerUtil.IISUtil calls. Sites and application pools are kept in an
// XML file shaped like IIS's applicationHost.config: the file named by the environment variable
// MWA_APPLICATIONHOST_CONFIG, else <LocalApplicationData>/Microsoft.Web.Administration/applicationHost.config.
// Nothing is served: no web server is started. Members: those IISUtil calls, plus ConfigurationElement/
// ConfigurationElementCollectionBase<T>/BindingCollection that the installer (004) reads a site's first binding through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public enum ProcessModelIdentityType
    {
        LocalSystem = 0,
        LocalService = 1,
        NetworkService = 2,
        SpecificUser = 3,
        ApplicationPoolIdentity = 4,
    }

    public enum ManagedPipelineMode
    {
        Integrated = 0,
        Classic = 1,
    }

    /// <summary>
    /// Reads the sites and application pools from the configuration file; CommitChanges writes them back.
    /// </summary>
    public sealed class ServerManager : IDisposable
    {
        public const string ConfigurationPathVariable = "MWA_APPLICATIONHOST_CONFIG";

        private readonly string configurationPath;

        public ServerManager()
            : this(GetDefaultConfigurationPath())
        {
        }

        public ServerManager(string applicationHostConfigurationPath)
        {
            configurationPath = applicationHostConfigurationPath;
            Sites = new SiteCollection();
            ApplicationPools = new ApplicationPoolCollection();
            if (File.Exists(configurationPath))
            {
                Load(XElement.Load(configurationPath));
            }
        }

        public SiteCollection Sites { get; private set; }

        public ApplicationPoolCollection ApplicationPools { get; private set; }

        private static string GetDefaultConfigurationPath()
        {
            string path = Environment.GetEnvironmentVariable(ConfigurationPathVariable);
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft.Web.Administration"), "applicationHost.config");
            }
            return path;
        }

        private void Load(XElement root)
        {
            XElement host = root.Element("system.applicationHost") ?? new XElement("system.applicationHost");
            foreach (XElement e in host.Elements("applicationPools").Elements("add"))
            {
                ApplicationPool pool = new ApplicationPool((string)e.Attribute("name"));
                pool.ManagedRuntimeVersion = (string)e.Attribute("managedRuntimeVersion") ?? string.Empty;
                pool.ManagedPipelineMode = (ManagedPipelineMode)Enum.Parse(typeof(ManagedPipelineMode), (string)e.Attribute("managedPipelineMode") ?? "Integrated");
                pool.AutoStart = (bool?)e.Attribute("autoStart") ?? true;
                pool.Enable32BitAppOnWin64 = (bool?)e.Attribute("enable32BitAppOnWin64") ?? false;
                XElement pm = e.Element("processModel");
                pool.ProcessModel.IdentityType = (ProcessModelIdentityType)Enum.Parse(typeof(ProcessModelIdentityType), (pm == null ? null : (string)pm.Attribute("identityType")) ?? "ApplicationPoolIdentity");
                ApplicationPools.Items.Add(pool);
            }
            foreach (XElement e in host.Elements("sites").Elements("site"))
            {
                Site site = new Site((string)e.Attribute("name"), (long)e.Attribute("id"));
                site.ServerAutoStart = (bool?)e.Attribute("serverAutoStart") ?? true;
                XElement defaults = e.Element("applicationDefaults");
                site.ApplicationDefaults.ApplicationPoolName = defaults == null ? null : (string)defaults.Attribute("applicationPool");
                foreach (XElement b in e.Elements("bindings").Elements("binding"))
                {
                    site.Bindings.Add((string)b.Attribute("bindingInformation"), (string)b.Attribute("protocol"));
                }
                foreach (XElement a in e.Elements("application"))
                {
                    XElement vdir = a.Element("virtualDirectory");
                    Application app = new Application((string)a.Attribute("path"), vdir == null ? null : (string)vdir.Attribute("physicalPath"));
                    app.ApplicationPoolName = (string)a.Attribute("applicationPool");
                    site.Applications.Items.Add(app);
                }
                Sites.Items.Add(site);
            }
        }

        public void CommitChanges()
        {
            XElement pools = new XElement("applicationPools",
                ApplicationPools.Select(p => new XElement("add",
                    new XAttribute("name", p.Name),
                    new XAttribute("managedRuntimeVersion", p.ManagedRuntimeVersion ?? string.Empty),
                    new XAttribute("managedPipelineMode", p.ManagedPipelineMode),
                    new XAttribute("autoStart", p.AutoStart),
                    new XAttribute("enable32BitAppOnWin64", p.Enable32BitAppOnWin64),
                    new XElement("processModel", new XAttribute("identityType", p.ProcessModel.IdentityType)))));
            XElement sites = new XElement("sites",
                Sites.Select(s => new XElement("site",
                    new XAttribute("name", s.Name),
                    new XAttribute("id", s.Id),
                    new XAttribute("serverAutoStart", s.ServerAutoStart),
                    s.ApplicationDefaults.ApplicationPoolName == null ? null : new XElement("applicationDefaults", new XAttribute("applicationPool", s.ApplicationDefaults.ApplicationPoolName)),
                    new XElement("bindings", s.Bindings.Select(b => new XElement("binding", new XAttribute("protocol", b.Protocol), new XAttribute("bindingInformation", b.BindingInformation)))),
                    s.Applications.Select(a => new XElement("application",
                        new XAttribute("path", a.Path),
                        a.ApplicationPoolName == null ? null : new XAttribute("applicationPool", a.ApplicationPoolName),
                        new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", a.PhysicalPath ?? string.Empty)))))));

            string dir = Path.GetDirectoryName(Path.GetFullPath(configurationPath));
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            new XElement("configuration", new XElement("system.applicationHost", pools, sites)).Save(configurationPath);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// An element of the configuration: its attributes are read by their applicationHost.config names.
    /// </summary>
    public abstract class ConfigurationElement
    {
        public abstract object GetAttributeValue(string attributeName);

        protected static Exception UnrecognizedAttribute(string attributeName)
        {
            return new ArgumentException(string.Format("Unrecognized attribute '{0}'", attributeName), "attributeName");
        }
    }

    /// <summary>
    /// A collection of configuration elements (sites, applications, pools, bindings).
    /// </summary>
    public abstract class ConfigurationElementCollectionBase<T> : ConfigurationElement, IEnumerable<T>
    {
        internal readonly List<T> Items = new List<T>();

        public int Count { get { return Items.Count; } }

        public T this[int index]
        {
            get { return Items[index]; }
        }

        public void Remove(T element)
        {
            Items.Remove(element);
        }

        public override object GetAttributeValue(string attributeName)
        {
            throw UnrecognizedAttribute(attributeName);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class SiteCollection : ConfigurationElementCollectionBase<Site>
    {
        public Site this[string name]
        {
            get { return Items.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            if (this[name] != null)
            {
                throw new InvalidOperationException(string.Format("Cannot add duplicate collection entry of type 'site' with unique key attribute 'name' set to '{0}'", name));
            }
            Site site = new Site(name, Items.Count == 0 ? 1 : Items.Max(s => s.Id) + 1);
            site.Bindings.Add(bindingInformation, bindingProtocol);
            site.Applications.Add("/", physicalPath);
            Items.Add(site);
            return site;
        }
    }

    public sealed class Site : ConfigurationElement
    {
        internal Site(string name, long id)
        {
            Name = name;
            Id = id;
            ServerAutoStart = true;
            ApplicationDefaults = new ApplicationDefaults();
            Applications = new ApplicationCollection();
            Bindings = new BindingCollection();
        }

        public string Name { get; set; }

        public long Id { get; set; }

        public bool ServerAutoStart { get; set; }

        public ApplicationDefaults ApplicationDefaults { get; private set; }

        public ApplicationCollection Applications { get; private set; }

        public BindingCollection Bindings { get; private set; }

        public override object GetAttributeValue(string attributeName)
        {
            switch (attributeName)
            {
                case "id":
                    return Id;
                case "name":
                    return Name;
                case "serverAutoStart":
                    return ServerAutoStart;
                default:
                    throw UnrecognizedAttribute(attributeName);
            }
        }
    }

    public sealed class BindingCollection : ConfigurationElementCollectionBase<Binding>
    {
        internal Binding Add(string bindingInformation, string bindingProtocol)
        {
            Binding binding = new Binding(bindingProtocol, bindingInformation);
            Items.Add(binding);
            return binding;
        }
    }

    public sealed class Binding : ConfigurationElement
    {
        internal Binding(string protocol, string bindingInformation)
        {
            Protocol = protocol;
            BindingInformation = bindingInformation;
        }

        public string Protocol { get; private set; }

        public string BindingInformation { get; private set; }

        public override object GetAttributeValue(string attributeName)
        {
            switch (attributeName)
            {
                case "protocol":
                    return Protocol;
                case "bindingInformation":
                    return BindingInformation;
                default:
                    throw UnrecognizedAttribute(attributeName);
            }
        }
    }

    public sealed class ApplicationDefaults
    {
        public string ApplicationPoolName { get; set; }
    }

    public sealed class ApplicationCollection : ConfigurationElementCollectionBase<Application>
    {
        public Application this[string path]
        {
            get { return Items.FirstOrDefault(a => string.Equals(a.Path, path, StringComparison.OrdinalIgnoreCase)); }
        }

        public Application Add(string path, string physicalPath)
        {
            if (this[path] != null)
            {
                throw new InvalidOperationException(string.Format("Cannot add duplicate collection entry of type 'application' with unique key attribute 'path' set to '{0}'", path));
            }
            Application app = new Application(path, physicalPath);
            Items.Add(app);
            return app;
        }
    }

    public sealed class Application
    {
        internal Application(string path, string physicalPath)
        {
            Path = path;
            PhysicalPath = physicalPath;
        }

        public string Path { get; private set; }

        public string PhysicalPath { get; private set; }

        public string ApplicationPoolName { get; set; }
    }

    public sealed class ApplicationPoolCollection : ConfigurationElementCollectionBase<ApplicationPool>
    {
        public ApplicationPool this[string name]
        {
            get { return Items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public ApplicationPool Add(string name)
        {
            if (this[name] != null)
            {
                throw new InvalidOperationException(string.Format("Cannot add duplicate collection entry of type 'add' with unique key attribute 'name' set to '{0}'", name));
            }
            ApplicationPool pool = new ApplicationPool(name);
            Items.Add(pool);
            return pool;
        }
    }

    public sealed class ApplicationPool
    {
        internal ApplicationPool(string name)
        {
            Name = name;
            ProcessModel = new ApplicationPoolProcessModel();
            ManagedRuntimeVersion = "v4.0";
            ManagedPipelineMode = ManagedPipelineMode.Integrated;
            AutoStart = true;
        }

        public string Name { get; set; }

        public ApplicationPoolProcessModel ProcessModel { get; private set; }

        public string ManagedRuntimeVersion { get; set; }

        public ManagedPipelineMode ManagedPipelineMode { get; set; }

        public bool AutoStart { get; set; }

        public bool Enable32BitAppOnWin64 { get; set; }
    }

    public sealed class ApplicationPoolProcessModel
    {
        public ApplicationPoolProcessModel()
        {
            IdentityType = ProcessModelIdentityType.ApplicationPoolIdentity;
        }

        public ProcessModelIdentityType IdentityType { get; set; }
    }
}
