// Stand-in for Xam.Plugin.Connectivity: the phone's network, switched by its offline and online commands.
using System;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs { }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public interface IConnectivity
    {
        bool IsConnected { get; }
        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new ConnectivityImplementation();
    }

    public class ConnectivityImplementation : IConnectivity
    {
        bool connected = true;

        public bool IsConnected
        {
            get { return connected; }
            // Settable in this stub, unlike the plugin's read-only IsConnected; only an actual
            // change raises ConnectivityChanged.
            set
            {
                if (connected == value) return;
                connected = value;
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs());
            }
        }

        public event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}
