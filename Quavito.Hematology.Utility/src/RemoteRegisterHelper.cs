/*
 * .NET Remoting helpers that publish a MarshalByRefObject of type T on a local port and obtain a
 * proxy to it, over either a TCP or an HTTP channel. A server calls a Register method, which
 * registers a channel named after the object and publishes the object under that name. A client
 * calls the matching Get method with the same name and port and receives a proxy for
 * localhost:port/objectname. Channels stay registered until UnregisterChannel or
 * UnregisterAllChannel removes them, and both of those log any exception they catch and return
 * false.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Runtime.InteropServices;
using System.Globalization;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Remote object registration and search
    /// </summary>
    public sealed class RemoteRegisterHelper<T> where T:MarshalByRefObject 
    {
        private RemoteRegisterHelper()
        {
        }

        /// <summary>
        /// Register the remote object.
        /// </summary>
        /// <returns>ObjRef Instance</returns>
        public static ObjRef RegisterServiceObject(T serviceobject, string objectname, int port)
        {
            if (serviceobject == null)
            {
                throw new ArgumentNullException("serviceobject");
            }

            BinaryServerFormatterSinkProvider serverProv = new BinaryServerFormatterSinkProvider();
            // Full filtering lets calls carry types that the Low level rejects, such as ObjRef
            // arguments.
            serverProv.TypeFilterLevel = TypeFilterLevel.Full;

            IDictionary props = new Hashtable();
            objectname = string.IsNullOrEmpty(objectname) ? string.Empty : objectname;
            props["port"] = port;
            props["name"] = objectname;
            // The TCP channel then accepts connections only from the local machine.
            props["rejectRemoteRequests"] = true;
            TcpServerChannel channel = new TcpServerChannel(props, serverProv);
            // The channel is named after the object, so UnregisterChannel(objectname) can later
            // remove it.
            ChannelServices.RegisterChannel(channel, false);
        
            // Publishes the object at the URI objectname and returns its ObjRef.
            return RemotingServices.Marshal(serviceobject, objectname);
        }

        /// <summary>
        /// Search the specified object.
        /// </summary>
        public static T GetServiceObject(string objectname, int port)
        {
            string servername = "localhost";
            objectname = string.IsNullOrEmpty(objectname) ? string.Empty : objectname;
            string objectUrl = string.Format(CultureInfo.InvariantCulture, @"tcp://{0}:{1}/{2}", servername, port, objectname);
            return (T) Activator.GetObject(typeof (T), objectUrl);
        }
        
        /// <summary>
        /// Register the remote object with Http channel.
        /// </summary>
        /// <returns>ObjRef Instance</returns>
        public static ObjRef RegisterHttpServiceObject(T serviceobject, string objectname, int port)
        {
            if (serviceobject == null)
            {
                throw new ArgumentNullException("serviceobject");
            }

            BinaryServerFormatterSinkProvider serverProv = new BinaryServerFormatterSinkProvider();
            BinaryClientFormatterSinkProvider clientProv = new BinaryClientFormatterSinkProvider();
            serverProv.TypeFilterLevel = TypeFilterLevel.Full;
            
            IDictionary props = new Hashtable();
            props["port"] = port;
            props["name"] = objectname;
            props["bindTo"] = "127.0.0.1";
            HttpChannel channel = new HttpChannel(props, clientProv, serverProv);
            ChannelServices.RegisterChannel(channel, false);

            return RemotingServices.Marshal(serviceobject, objectname);
        }

        /// <summary>
        /// Search the specified object.
        /// </summary>
        public static T GetHttpServiceObject(string objectname, int port)
        {
            BinaryServerFormatterSinkProvider serverProv = new BinaryServerFormatterSinkProvider();
            BinaryClientFormatterSinkProvider clientProv = new BinaryClientFormatterSinkProvider();
            serverProv.TypeFilterLevel = TypeFilterLevel.Full;
            
            IDictionary props = new Hashtable();
            // Port 0 lets the system pick a port for this channel's listening side. The channel is
            // registered only when no channel with that name exists, so repeated lookups in one
            // process reuse it, as does a lookup in the process that registered the server under
            // the same name.
            props["port"] = 0;
            props["name"] = objectname;
            props["bindTo"] = "127.0.0.1";
            if (ChannelServices.GetChannel(objectname) == null)
            {
                HttpChannel channel = new HttpChannel(props, clientProv, serverProv);
                ChannelServices.RegisterChannel(channel, false);
            }
            string servername = "localhost";
            objectname = string.IsNullOrEmpty(objectname) ? string.Empty : objectname;
            string objectUrl = string.Format(CultureInfo.InvariantCulture, "http://{0}:{1}/{2}", servername, port, objectname);
            return (T)Activator.GetObject(typeof(T), objectUrl);
        }
        
        /// <summary>
        /// unregister all channels.
        /// </summary>
        public static bool UnregisterAllChannel()
        {
            bool isSuccess;
            try
            {
                foreach (IChannel c in ChannelServices.RegisteredChannels)
                {
                    // An exception partway through leaves the channels already removed
                    // unregistered and the rest still registered, and the method returns false.
                    ChannelServices.UnregisterChannel(c);
                }
        
                GC.Collect();
                isSuccess = true;
            }
            catch (ArgumentNullException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                isSuccess = false;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                isSuccess = false;
            }
            catch (System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                isSuccess = false;
            }
            catch (RemotingException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// unregister the specified name channel..
        /// </summary>
        public static bool UnregisterChannel(string strChannelName)
        {
            // A missing channel still returns true, so true means no channel of that name is
            // registered anymore.
            if (string.IsNullOrEmpty(strChannelName))
            {
                return false;
            }

            try
            {
                IChannel channel = ChannelServices.GetChannel(strChannelName);
                if (channel != null)
                {
                    ChannelServices.UnregisterChannel(channel);
                }

                return true;
            }
            catch (ArgumentNullException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (RemotingException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
        }
    }
}
