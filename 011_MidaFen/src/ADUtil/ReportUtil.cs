/*
 * Maps a directory object type from the DesktopControls.ObjectType enum to an LDAP filter string,
 * with fixed filters for the Exchange mail-enabled kinds and filters built from the enum name for
 * the rest.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GeneralLib.ADUtil
{
	public class ReportUtil
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetObjectTypeQuery(DesktopControls.ObjectType objType)
		{
			string result;
			// User, Group, Contact and Computer reuse the enum name as the category, so User
			// yields "(objectCategory=User)".
			if (objType != DesktopControls.ObjectType.User && objType != DesktopControls.ObjectType.Group && objType != DesktopControls.ObjectType.Contact && objType != DesktopControls.ObjectType.Computer)
			{
				if (objType != DesktopControls.ObjectType.msDS_PasswordSettings)
				{
					if (objType != DesktopControls.ObjectType.Exch_MailBox)
					{
						if (objType != DesktopControls.ObjectType.Exch_MailUser)
						{
							if (objType != DesktopControls.ObjectType.Exch_DistGroup)
							{
								if (objType != DesktopControls.ObjectType.Exch_DistList)
								{
									if (objType != DesktopControls.ObjectType.Exch_Contact)
									{
										if (objType != DesktopControls.ObjectType.GroupPolicyContainer)
										{
											// Any type not matched here falls through to
											// string.Empty, so callers get no filter rather than
											// an exception.
											result = objType == DesktopControls.ObjectType.Domain ? "(objectCategory=domainDNS)" : objType == DesktopControls.ObjectType.OrganizationalUnit ? "(objectCategory=organizationalUnit)" : string.Empty;
										}
										else
										{
											// GroupPolicyContainer has no underscore, so its name
											// passes through unchanged.
											result = string.Format("(objectClass={0})", objType.ToString().Replace('_', '-'));
										}
									}
									else
									{
										result = "(&(objectCategory=person)(objectClass=contact)(mailNickname=*))";
									}
								}
								else
								{
									// Uses the LDAP bitwise-AND matching rule to exclude groups
									// whose groupType has bit 2147483648 set.
									result = "(&(objectCategory=group)(mailNickname=*)(!(groupType:1.2.840.113556.1.4.803:=2147483648)))";
								}
							}
							else
							{
								result = "(&(objectCategory=group)(mailNickname=*))";
							}
						}
						else
						{
							// Mail users carry mailNickname but no homeMDB, the opposite of the
							// mailbox filter below.
							result = "(&(objectCategory=person)(objectClass=user)(mailNickname=*)(!(homeMDB=*)))";
						}
					}
					else
					{
						result = "(&(objectCategory=person)(objectClass=user)(homeMDB=*))";
					}
				}
				else
				{
					// Underscores become hyphens, giving "(objectClass=msDS-PasswordSettings)".
					result = string.Format("(objectClass={0})", objType.ToString().Replace('_', '-'));
				}
			}
			else
			{
				result = string.Format("(objectCategory={0})", objType.ToString());
			}
			return result;
		}
	}
}
