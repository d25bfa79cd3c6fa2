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
											result = string.Empty;
										}
										else
										{
											result = string.Format("$STR_ActiveDirQueries007", objType.ToString().Replace('_', '-'));
										}
									}
									else
									{
										result = "$STR_ActiveDirQueries002";
									}
								}
								else
								{
									result = "$STR_ActiveDirQueries003";
								}
							}
							else
							{
								result = "$STR_ActiveDirQueries004";
							}
						}
						else
						{
							result = "$STR_ActiveDirQueries005";
						}
					}
					else
					{
						result = "$STR_ActiveDirQueries006";
					}
				}
				else
				{
					result = string.Format("$STR_ActiveDirQueries007", objType.ToString().Replace('_', '-'));
				}
			}
			else
			{
				result = string.Format("$STR_ActiveDirQueries001", objType.ToString());
			}
			return result;
		}
	}
}
