/*
 * Holds own ship's observable state: fix and position data, motion, receiver status, dead-reckoned
 * positions and hull dimensions. The toolkit turns each field into a property that raises change
 * notifications. Setting Position also sets DRPosition to the same point. So a new fix replaces
 * any reckoned estimate until the navigation loop reckons again.
 */
using System.Diagnostics.CodeAnalysis;
using Velnotro.Abstractions.Services;
using Velnotro.Core.Nmea;
using CommunityToolkit.Mvvm.ComponentModel;
using Zalvedor.Core.Geo;

namespace Velnotro.Core
{
    public partial class OwnShip : ObservableObject, IOwnShip {
		[ObservableProperty]
		private string _positionSource;
		

		[ObservableProperty]
		private SPoint? _position;

		partial void OnPositionChanged(SPoint? value) {
			DRPosition = value;
		}

		[ObservableProperty]
		private double? _hdop;

		[ObservableProperty]
        private DateTimeOffset? _fixTime;

		[ObservableProperty]
		private Speed? _speed;

		[ObservableProperty]
		private Bearing? _heading;

		[ObservableProperty]
		private Bearing? _course;

		[ObservableProperty]
        private int? _numberOfSatellitesUsed;

		[ObservableProperty]
        private bool _receivingPositions;

		[ObservableProperty]
        private NmeaSignalStrength _signalStrength;

		[ObservableProperty]
        private bool _receivingGPS;


		#region "Dead Reckoning"
		/// <summary>
		/// Written by each navigation tick and reset whenever Position changes.
		/// </summary>
		[ObservableProperty]
		private SPoint? _DRPosition;  // Last DR update
		[ObservableProperty]
		private SPoint? _DRAisPosition;

		#endregion

		[ObservableProperty]
		[property: SuppressMessage ("Naming", "CA1720:Identifier contains type name", Justification = "<Pending>")]
		private int _receiverLengthOffset;

		[ObservableProperty]
		[property: SuppressMessage ("Naming", "CA1720:Identifier contains type name", Justification = "<Pending>")]
		private int _receiverWidthOffset;

		[ObservableProperty]
		private double _lengthInMeters;

		[ObservableProperty]
		private double _beamInMeters;


		/// <summary>
		/// Reads the backing field directly, so nothing happens until a position has been set.
		/// </summary>
		public void MoveChart (IFlyTo navigator) {
			if (_position != null)
				navigator.FlyToPosition((SPoint)_position);
		}

    }
}
