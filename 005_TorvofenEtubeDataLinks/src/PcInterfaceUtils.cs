/*
 * Maps USB device ID strings to the two known PC interface models. Create parses the vendor and
 * product IDs from the string and matches them, ignoring case, against each model's static device
 * spec. It then builds the matching unit and sets its COM port name; an ID that is malformed or
 * unknown yields null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks {
	public static class PcInterfaceUtils {
		/// <summary>
		/// This order sets the order of names in JoinedDeviceNames, and Create compares by
		/// reference against these same static spec objects.
		/// </summary>
		public static readonly IEnumerable<PcInterfaceDeviceSpec> DeviceSpecs
			= new[] { SmPce1Unit.InterfaceDeviceSpec, SmBcr2Unit.InterfaceDeviceSpec };

		public static bool IsPcInterfaceModelNo( string modelNo ) {
			return DeviceSpecs.Select( s => s.Name ).Contains( modelNo );
		}

		public static string JoinedDeviceNames {
			get {
				return Unit.GetJoinedModelNo( DeviceSpecs.Select( spec => spec.Name ) );
			}
		}

		public static PcInterfaceUnit Create( string devId, string comName ) {
			PcInterfaceUnit ret = null;
			var venderProd = ParseDeviceIdString( devId );
			if ( venderProd != null ) {
				var info = GetDeviceInfo( venderProd.Item1, venderProd.Item2 );
				if ( info == SmPce1Unit.InterfaceDeviceSpec ) {
					ret = new SmPce1Unit();
				}
				else if ( info == SmBcr2Unit.InterfaceDeviceSpec ) {
					ret = new SmBcr2Unit();
				}
			}
			if ( ret != null ) {
				ret.ComPortName = comName;
			}
			return ret;
		}

		public static PcInterfaceDeviceSpec GetDeviceInfo( string venderId, string productId ) {
			// Returns the first spec whose vendor and product IDs match ignoring case, or null; a
			// match also writes an application log line.
			var ret = DeviceSpecs
				.FirstOrDefault( info => ( info.VenderId.ToUpperInvariant() == venderId.ToUpperInvariant() )
					&& ( info.ProductId.ToUpperInvariant() == productId.ToUpperInvariant() ) );

			if ( ret != null ) {
				Log.ApplicationLog( ret.Name + " has detected." );
			}

			return ret;
		}

		public static EtubeTuple<string, string> ParseDeviceIdString( string devId ) {
			// The whole string must look like USB\VID_x&PID_y&Rev_n, with only digits in the
			// revision. For example, USB\VID_1E44&PID_7220&Rev_0100 yields (VID_1E44, PID_7220).
			// The revision is captured but not returned.
			var r = new Regex( "^USB\\\\(?<vender_id>\\w+)&(?<product_id>\\w+)&Rev_(?<version>\\d+)$", RegexOptions.IgnoreCase );
			var m = r.Match( devId );
			if ( m.Success ) {
				var venderId = m.Groups[ "vender_id" ].Value;
				var productId = m.Groups[ "product_id" ].Value;
				return EtubeTuple.Create( venderId, productId );
			}
			return null;
		}
	}
}
