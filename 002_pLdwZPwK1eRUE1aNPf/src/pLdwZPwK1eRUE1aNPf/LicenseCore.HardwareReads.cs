/*
 * Reads hardware identifiers through WMI (network adapter configuration, processor and disk drive
 * classes) and caches each one in a paired static flag and text field. On the first call to a
 * method its query runs, and on later calls the method returns whatever its text field then holds.
 * Errors are swallowed and give an empty string, except for the processor id, which falls back to
 * a looked-up constant. Neither adapter method returns the MAC in the same form as the other.
 */
using System;
using System.Collections;
using System.Management;

namespace pLdwZPwK1eRUE1aNPf
{
    internal sealed partial class LicenseCore
    {

        /// <summary>
        /// The first pass returns the trimmed MacAddress of the first adapter that has an IPAddress
        /// and passes three filters: its BoxInt(1140) property is present and matches neither
        /// rejected value, and its BoxInt(1096) property is not the BoxInt(1274) value. Adapters
        /// that pass the filters but have an unusable MAC have their address text collected. The
        /// second pass then looks for those addresses in the IPSubnet of IP-enabled adapters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static String GetIpAdapterMacAddress()
		{
			if (!SlotFlag03)
			{
				// The flag is set before the query runs. If this call ends at the final return ""
				// without storing anything, later calls still return the prior SlotText03.
				SlotFlag03 = true;
			}
			else
			{
				return SlotText03;
			}
			try
			{
				System.Collections.ArrayList addresses = new System.Collections.ArrayList();
				System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("Select * from Win32_NetworkAdapterConfiguration");
				foreach (ManagementObject adapter in searcher.Get())
				{
					if (adapter["IPAddress"] == null || adapter[(string)BoxInt(1140)] == null)
					{
						continue;
					}
					String kind = adapter[(string)BoxInt(1140)].ToString();
					if (String.Equals(kind, (string)BoxInt(1170)) || String.Equals(kind, (string)BoxInt(1180)))
					{
						continue;
					}
					bool include = true;
					if (adapter[(string)BoxInt(1096)] != null && String.Equals(adapter[(string)BoxInt(1096)].ToString(), (string)BoxInt(1274)))
					{
						include = false;
					}
					if (!include)
					{
						continue;
					}
					Object macAddress = adapter["MacAddress"];
					// A MAC counts as unusable when it is null, blank or starts with char 31.
					if (macAddress == null || String.Equals(macAddress.ToString().Trim(), String.Empty) || Convert.ToChar(31) == macAddress.ToString()[0])
					{
						addresses.Add(adapter["IPAddress"].ToString());
						continue;
					}
					SlotText03 = macAddress.ToString().Trim();
					return SlotText03;
				}
				searcher = new System.Management.ManagementObjectSearcher("Select * from Win32_NetworkAdapterConfiguration where IPEnabled = 'True'");
				ManagementObjectCollection enabledAdapters = searcher.Get();
				foreach (String address in addresses)
				{
					foreach (ManagementObject enabledAdapter in enabledAdapters)
					{
						if (enabledAdapter["IPSubnet"] == null)
						{
							continue;
						}
						String subnet = enabledAdapter["IPSubnet"].ToString();
						// Only an exact string match of the subnet text against a collected
						// address selects this adapter.
						if (!String.Equals(subnet, address)) {
							continue;
						}
						if (enabledAdapter["MacAddress"] == null)
						{
							continue;
						}
						Object macAddress = enabledAdapter["MacAddress"];
						if (macAddress == null || String.IsNullOrEmpty(macAddress.ToString()) || Convert.ToChar(31) == macAddress.ToString()[0])
						{
							// This exits only the inner loop, so the next collected address is
							// tried.
							break;
						}
						// Unlike the trimmed MAC returned in the first pass, this path removes
						// dashes, so "00-1A-2B" is returned as "001A2B".
						SlotText03 = macAddress.ToString().Trim().Replace("-", "");
						return SlotText03;
					}
				}
			}
			catch
			{
				// Clearing the cache here makes every later call return an empty string.
				SlotText03 = "";
			}
			return "";
		}

        /// <summary>
        /// The result of GetNestedInstance is cast to string. Any exception, including a failed
        /// cast, caches the BoxInt(1416) fallback instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static String GetProcessorId()
		{
			if (!SlotFlag04)
			{
				SlotFlag04 = true;
			}
			else
			{
				return SlotText04;
			}
			try
			{
				SlotText04 = (string)GetNestedInstance();
			}
			catch
			{
				SlotText04 = (string)BoxInt(1416);
			}
			return SlotText04;
		}

        /// <summary>
        /// This applies the same BoxInt(1140) filter as GetIpAdapterMacAddress but has no
        /// BoxInt(1096) check and no direct MAC return. The address text of every surviving adapter
        /// is collected. The result comes only from matching those addresses against IPSubnet, and
        /// dashes are kept in the MAC.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static String GetSubnetMacAddress()
		{
			if (!SlotFlag05)
			{
				SlotFlag05 = true;
			}
			else
			{
				return SlotText05;
			}
			try
			{
				System.Collections.ArrayList addresses = new System.Collections.ArrayList();
				foreach (ManagementObject adapter in new ManagementObjectSearcher("Select * from Win32_NetworkAdapterConfiguration").Get())
				{
					if (adapter["IPAddress"] == null || adapter[(string)BoxInt(1140)] == null)
					{
						continue;
					}
					String kind = adapter[(string)BoxInt(1140)].ToString();
					if (String.Equals(kind, (string)BoxInt(1170)) || String.Equals(kind, (string)BoxInt(1180)))
					{
						continue;
					}
					addresses.Add(adapter["IPAddress"].ToString());
				}

				ManagementObjectSearcher mobjectSrchr = new ManagementObjectSearcher("Select * from Win32_NetworkAdapterConfiguration where IPEnabled = 'True'");
				ManagementObjectCollection mobjCollection = mobjectSrchr.Get();
				foreach (String address in addresses)
				{
					foreach (ManagementObject mobj in mobjCollection)
					{
						if (mobj["IPSubnet"] == null)
						{
							continue;
						}
						String localIPSubnet = mobj["IPSubnet"].ToString();
						if (!String.Equals(localIPSubnet, address)) {
							continue;
						}
						if (mobj["MacAddress"] == null)
						{
							continue;
						}
						Object macAddress = mobj["MacAddress"];
						if (macAddress == null || String.IsNullOrEmpty(macAddress.ToString()) || Convert.ToChar(31) == macAddress.ToString()[0])
						{
							// A blank or char-31 MAC stops the search for this address, and the
							// next address is tried.
							break;
						}
						SlotText05 = macAddress.ToString().Trim();
						return SlotText05;
					}
				}
			}
			catch
			{
				SlotText05 = "";
			}
			return "";
		}

        /// <summary>
        /// The loop body runs at most once, because it sets the flag and breaks, so it acts as a
        /// guarded block. It keeps the serial of the first disk whose SerialNumber is non-empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static String GetDriveSerialNumber()
		{
			while(!SlotFlag06) {
				try
				{
					String strDriveSerial = String.Empty;
					ManagementClass mosDiskDrives = new ManagementClass("Win32_DiskDrive");
					ManagementObjectCollection moc = mosDiskDrives.GetInstances();
					foreach (ManagementObject mo in moc)
					{
						if (String.Equals(strDriveSerial,String.Empty))
						{
							try
							{
								strDriveSerial = mo.Properties["SerialNumber"].Value.ToString();
								if (strDriveSerial.Length != 0)
								{
									break;
								}
								strDriveSerial = String.Empty;
							}
							catch (Exception)
							{
							}
						}
					}
					
					SlotText06 = strDriveSerial;
				}
				catch (Exception)
				{
					
				}
				SlotFlag06 = true;
				break;
			}

			if (String.Equals(SlotText06, String.Empty))
			{
				SlotText06 = "";
			}
			return SlotText06;
		}

        /// <summary>
        /// Unlike GetIpAdapterMacAddress, this method sets its flag only after the query finishes.
        /// It keeps the MacAddress of the first adapter that reports one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static String GetFirstMacAddress()
		{
			if (SlotFlag07)
			{
				if (String.Equals(SlotText07, String.Empty))
				{
					SlotText07 = "";
				}
				return SlotText07;
			}
			String strMACAddress = String.Empty;
			try
			{
				if (String.Equals(strMACAddress, String.Empty))
				{
					ManagementClass networkAdapterConfiguration = new ManagementClass("Win32_NetworkAdapterConfiguration");
					ManagementObjectCollection moc = networkAdapterConfiguration.GetInstances();
					foreach (ManagementObject mo in moc)
					{
						if (String.Equals(strMACAddress, String.Empty))
						{
							try
							{
								// Convert.ToString turns a null Value into an empty string, so
								// adapters without a MAC leave the result empty and the next
								// adapter is checked.
								strMACAddress = Convert.ToString(mo.Properties["MacAddress"].Value);
								if (strMACAddress.Length == 0)
								{

									strMACAddress = String.Empty;
								}
							}
							catch (Exception)
							{
								
							}
						}
					}
				}
			}
			catch (Exception)
			{
				
			}
			

			SlotText07 = strMACAddress;
			SlotFlag07 = true;
			if (String.Equals(SlotText07, String.Empty))
			{
				SlotText07 = "";
			}
			return SlotText07;
		}

        /// <summary>
        /// This is the same once-only loop as GetDriveSerialNumber. It keeps the UniqueId of the
        /// first processor reporting IsUniqueIdThere as true, with spaces removed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static String GetProcessorUniqueId()
        {
            while (!SlotFlag08)
            {
				try
				{
					String strCPUSerial = String.Empty;
    				ManagementClass processorClass = new ManagementClass("Win32_Processor");
    				ManagementObjectCollection moc = processorClass.GetInstances();
    				foreach (ManagementObject mo in moc)
    				{
    					// A UniqueId made only of spaces becomes empty after the Replace call, so
    					// the search moves on to later processors.
    					if (!(strCPUSerial == String.Empty)) break;
    					try
    					{
    						if (mo["IsUniqueIdThere"] != null)
    						{
    							// If IsUniqueIdThere is not a Boolean, the cast throws. The inner
    							// catch skips that processor.
    							if ((Boolean)mo["IsUniqueIdThere"] == true && mo["UniqueId"] != null)
    							{
    								strCPUSerial = mo["UniqueId"].ToString();
    								strCPUSerial = strCPUSerial.Replace(" ", "");
    							}
    						}
    					}
    					catch
    					{
    					}
    				}
    				
    				SlotText08 = strCPUSerial;
				}catch{
					
				}
				SlotFlag08 = true;
				break;
			}
			
			if (String.Equals(SlotText08, String.Empty))
			{
				SlotText08 = "";
			}
			return SlotText08;
        }
    }
}
