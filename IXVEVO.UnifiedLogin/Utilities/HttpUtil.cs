/*
 * Helpers for a local browser sign-in. They pick a free loopback port, produce URL-safe random
 * strings and SHA-256 digests, and check that at least one configured logout port is not held by
 * an active TCP listener, showing an error dialog when none is free.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Prism.Services.Dialogs;
using Popups = IXVEVO.UnifiedLogin.Views;
using IXVEVO.UnifiedLogin.Constants;
namespace IXVEVO.UnifiedLogin.Utilities
{
    public static class HttpUtil
    {
        public static int GetRandomUnusedPort()
        {
            // Binding port 0 lets the OS choose an unused port; stopping the listener at once
            // means the port is only known to be free at that moment.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
        public static String RandomNumberBase64urlEncoding(UInt32 length)
        {
            var rnd = new RNGCryptoServiceProvider();
            // length counts random bytes, not characters: 32 bytes encode to 43 characters once
            // the padding is dropped.
            byte[] randomNumberSource = new byte[length];
            rnd.GetBytes(randomNumberSource);
            return Base64urlEncoding(randomNumberSource);
        }

        public static byte[] Sha256(String inputStirng)
        {
            // ASCII encoding turns any non-ASCII character into '?' before hashing.
            byte[] inputStringBytes = Encoding.ASCII.GetBytes(inputStirng);
            var hash = new SHA256Managed();
            return hash.ComputeHash(inputStringBytes);

        }

        public static String Base64urlEncoding(byte[] buffer)
        {
            // Standard Base64 made URL-safe: '+' becomes '-', '/' becomes '_', and the trailing
            // '=' padding is removed.
            return Convert.ToBase64String(buffer)
                .Replace("+", "-")
                .Replace("/", "_")
                .Replace("=", "");
        }

        public static Boolean portChecker(IDialogService dialogService)
        {
            var freePortFound = true;


            // A port maps to 1 once an active TCP listener is found on it; a duplicate entry in
            // Constants.LogoutPorts would make Add throw.
            Dictionary<Int32, Int32> LogoutPorts = new Dictionary<int, int>();

            foreach (int port in Constants.Constants.LogoutPorts)
            {
                LogoutPorts.Add(port, 0);
            }

            IPEndPoint[] activePort = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            foreach (IPEndPoint userPort in activePort)
            {
                if (LogoutPorts.ContainsKey(userPort.Port))
                {
                    LogoutPorts[userPort.Port] = 1;
                }
            }

            // The result is true as soon as any port is still 0. With three ports of which two are
            // listening, the third ends the loop with true, and an empty list also leaves true.
            foreach (var port in LogoutPorts)
            {
                if(port.Value == 0)
                {
                    freePortFound = true;
                    break;
                }
                else
                {
                    freePortFound = false;
                }
            }
            if (!freePortFound)
            {
                DialogParameters oParameter = new DialogParameters();
                oParameter.Add("ErrorMessage", Properties.Resources.LoginUnavailablePorts);
                oParameter.Add("ViewEnum", CommonModalViewEnum.ErrorModal);

               dialogService.ShowDialog(nameof(Popups.BaseModal), oParameter,null);
            }
            return freePortFound;

        }


    }
}
