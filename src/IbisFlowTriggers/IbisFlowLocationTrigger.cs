using GALSANIX.Classes.Logger;
using GALSANIX.Classes.IbisTemplates;
using GALSANIX.Properties;
using System;
using System.Device.Location;
using System.Windows;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisFlowTriggers
{
    /// <summary>
    /// Completes when the current position comes within Radius metres of the target.
    /// </summary>
    [Serializable]
    public class IbisFlowLocationTrigger : IbisFlowTriggerAbstract
    {
        /// <summary>
        /// All instances share one watcher. It is created once, and each instance adds its handlers.
        /// </summary>
        private static GeoCoordinateWatcher GpsWatcher;
        private double FirstDistance { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Radius { get; set; }

        public override string Parameter => Latitude.ToString() + " " + Longitude.ToString();

        /// <summary>
        /// Parameterless constructor for XmlSerializer.
        /// </summary>
        public IbisFlowLocationTrigger()
        {
            InitializeGpsWatcher();
        }

        public IbisFlowLocationTrigger(IbisTemplate template, double latitude, double longitude, double radius) : base(template)
        {
            Latitude = latitude;
            Longitude = longitude;
            Radius = radius;

            InitializeGpsWatcher();
        }

        private void InitializeGpsWatcher()
        {
            if (GpsWatcher != null)
            {
                GpsWatcher.StatusChanged += OnGpsWatcherStatusChanged;
                GpsWatcher.PositionChanged += OnGpsWatcherPositionChanged;
                return;
            }

            GpsWatcher = new GeoCoordinateWatcher();
            GpsWatcher.StatusChanged += OnGpsWatcherStatusChanged;
            GpsWatcher.PositionChanged += OnGpsWatcherPositionChanged;
            GpsWatcher.Start();
        }

        private void OnGpsWatcherStatusChanged(object sender, GeoPositionStatusChangedEventArgs e)
        {
            Logger.Logger.Debug(string.Format(Resources.ERROR_GPS_STATUS, e.Status.ToString()));

            if (e.Status == GeoPositionStatus.Disabled)
            {
                // A forced cancel ends the step as cancelled, so its template is not sent. Cancel
                // does nothing until Perform has run.
                Cancel(true);
            }
        }

        private void OnGpsWatcherPositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            if (e.Position.Location.IsUnknown)
            {
                return;
            }

            try
            {
                double distance = e.Position.Location.GetDistanceTo(new GeoCoordinate(Latitude, Longitude));

                Logger.Logger.Debug(string.Format(Resources.ERROR_GPS_POSITION, e.Position.Location.ToString()));
                Logger.Logger.Debug(string.Format(Resources.ERROR_GPS_DISTANCE, distance));

                // The first fix is the baseline for progress. 0 means no fix has been measured
                // yet.
                if (FirstDistance == 0)
                {
                    FirstDistance = distance;
                }

                // For example, a first distance of 1000 m, radius 100 m and current 550 m give
                // (1000 + 100 - 550) / 1000 = 0.55. It reaches 1 at the edge of the radius.
                Progress = (FirstDistance + Radius - distance) / FirstDistance;

                if (e.Position.Location.GetDistanceTo(new GeoCoordinate(Latitude, Longitude)) <= Radius)
                {
                    // Cancelling ends the wait loop normally, so the step counts as reached and
                    // its template is sent. Every instance hears the watcher, and Cancel does
                    // nothing for one that has not run.
                    Application.Current.Dispatcher.Invoke(() => { Cancel(false); });
                }
            }
            catch (Exception exception)
            {
                Logger.Logger.Error(Resources.ERROR_IBIS_FLOW_LOCATION_TRIGGER_POSITION_FAILED, exception.Message);
            }
        }
    }
}
