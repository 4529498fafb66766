/*
 * Extends ServiceController with ImagePath. ImagePath opens the service's key under
 * HKLM\SYSTEM\CurrentControlSet\Services, found by ServiceName, and returns its ImagePath value as
 * a string. It returns null when the key or the value is absent.
 */
using System.ServiceProcess;
using Microsoft.Win32;

namespace Quavito.Hematology.Utility
{
    public class DeriveServiceController : ServiceController
    {
        public DeriveServiceController( string name )
            : base( name )
        {

        }

        public string ImagePath
        {
            get
            {
                RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey( "SYSTEM\\CurrentControlSet\\Services\\" + ServiceName );
                if ( serviceKey != null )
                {
                    object imagePath = serviceKey.GetValue( "ImagePath" );
                    return imagePath != null ? imagePath.ToString() : null;
                }
                return null;
            }
        }
    }
}
