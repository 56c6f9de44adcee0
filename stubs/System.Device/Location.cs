// Stand-in for System.Device.Location of the .NET Framework's System.Device, which Mono lacks. The
// GPS receiver behind it is a device this machine doesn't have: the watcher reports that it is
// ready and never reports a position. Only the members IbisFlowLocationTrigger calls are here.
namespace System.Device.Location
{
    public enum GeoPositionStatus
    {
        Ready,
        Initializing,
        NoData,
        Disabled
    }

    public class GeoCoordinate
    {
        private const double EarthRadius = 6371000;

        public double Latitude { get; }
        public double Longitude { get; }

        public bool IsUnknown => double.IsNaN(this.Latitude) || double.IsNaN(this.Longitude);

        public GeoCoordinate(double latitude, double longitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        /// <summary>
        /// Great-circle distance in metres (haversine formula on a sphere of the mean earth radius).
        /// </summary>
        public double GetDistanceTo(GeoCoordinate other)
        {
            double lat1 = this.Latitude * Math.PI / 180;
            double lat2 = other.Latitude * Math.PI / 180;
            double dLat = lat2 - lat1;
            double dLon = (other.Longitude - this.Longitude) * Math.PI / 180;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * EarthRadius * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        public override string ToString()
        {
            return this.IsUnknown ? "Unknown" : this.Latitude + ", " + this.Longitude;
        }
    }

    public class GeoPosition<T>
    {
        public T Location { get; }

        public GeoPosition(T location)
        {
            this.Location = location;
        }
    }

    public class GeoPositionChangedEventArgs<T> : EventArgs
    {
        public GeoPosition<T> Position { get; }

        public GeoPositionChangedEventArgs(GeoPosition<T> position)
        {
            this.Position = position;
        }
    }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
        public GeoPositionStatus Status { get; }

        public GeoPositionStatusChangedEventArgs(GeoPositionStatus status)
        {
            this.Status = status;
        }
    }

    public class GeoCoordinateWatcher
    {
        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;
#pragma warning disable CS0067 // never raised: there is no position to report
        public event EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>> PositionChanged;
#pragma warning restore CS0067

        /// <summary>
        /// There is no receiver to start: the watcher only reports that it is ready.
        /// </summary>
        public void Start()
        {
            this.StatusChanged?.Invoke(this, new GeoPositionStatusChangedEventArgs(GeoPositionStatus.Ready));
        }
    }
}
