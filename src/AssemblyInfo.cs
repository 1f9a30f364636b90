using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Web;

namespace PELDELIO.WEB.Library
{
    public class AssemblyInfo
    {
        private Assembly assembly;
        public AssemblyInfo(Assembly assembly = null)
        {

            if (assembly == null)
                this.assembly = Assembly.GetExecutingAssembly();
            else
            {
                this.assembly = assembly;
            } 
        }

        public string title
        {
            get
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(assembly.CodeBase);
            }
        }

        public string version
        {
            get
            {
                return assembly.GetName().Version.ToString(); 
            }
        }

        public string description
        {
            get
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);

                if (attributes.Length == 0)
                {
                    return "";
                }

                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string product
        {
            get
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

                if (attributes.Length == 0)
                {
                    return "";
                }

                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string copyright
        {
            get
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string company
        {
            get
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);

                if (attributes.Length == 0) 
                {
                    return "";
                }

                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }

        public string GUID
        {
            get
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(GuidAttribute), false);

                if (attributes.Length == 0) 
                {
                    return "";
                }

                return ((GuidAttribute)attributes[0]).Value;
            }
        }

        public Dictionary<string, string> content()
        {
            return new Dictionary<string, string> {
                { "标题", title },
                { "版本", version },
                { "描述", description },
                { "产品", product },
                { "版权", copyright },
                { "公司", company },
                { "GUID", GUID } 
            };
        }
        
        public string content(string key )
        {
            if (content().ContainsKey(key)) return content()[key];
            return null;
        }
    }
}
