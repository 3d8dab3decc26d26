// Stand-in for System.Management (WMI). Mono's own throws NotImplementedException off Windows, so
// MyServer finds no IPv4 address. This one answers only ManagementClass("Win32_NetworkAdapterConfiguration")
// .GetInstances() with IPEnabled, MacAddress and IPAddress of each NetworkInterface; any other class
// gives no instances. Unsigned, version 4.0.0.0: placed beside the exe, Mono loads it instead of the GAC one.
// Build: mcs -target:library -out:System.Management.dll System.Management.cs
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            // A property this stub never filled throws KeyNotFoundException here.
            // System.Management's indexer throws a ManagementException for an unknown property
            // name instead.
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementClass : ManagementObject
    {
        private string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementBaseObject> list = new List<ManagementBaseObject>();
            if (path == "Win32_NetworkAdapterConfiguration")
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    List<string> ips = new List<string>();
                    foreach (UnicastIPAddressInformation addr in ni.GetIPProperties().UnicastAddresses)
                    {
                        ips.Add(addr.Address.ToString());
                    }
                    // 與 WMI 相同: MAC 為 "00:1A:2B:3C:4D:5E"
                    byte[] mac = ni.GetPhysicalAddress().GetAddressBytes();
                    ManagementObject obj = new ManagementObject();
                    obj.properties["IPEnabled"] = ips.Count > 0 && ni.OperationalStatus != OperationalStatus.Down;
                    obj.properties["MacAddress"] = BitConverter.ToString(mac).Replace('-', ':');
                    obj.properties["IPAddress"] = ips.ToArray();
                    list.Add(obj);
                }
            }
            return new ManagementObjectCollection(list);
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private List<ManagementBaseObject> list;

        internal ManagementObjectCollection(List<ManagementBaseObject> list)
        {
            this.list = list;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(list);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// This does nothing in this stub, unlike System.Management, whose collection releases its
        /// underlying WMI enumeration on Dispose.
        /// </summary>
        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private List<ManagementBaseObject> list;
            private int index = -1;

            internal ManagementObjectEnumerator(List<ManagementBaseObject> list)
            {
                this.list = list;
            }

            public ManagementBaseObject Current
            {
                get { return list[index]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                return ++index < list.Count;
            }

            public void Reset()
            {
                index = -1;
            }

            public void Dispose()
            {
            }
        }
    }
}
