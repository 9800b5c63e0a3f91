/*
 * Runs a background thread that reads a stream in chunks, decodes each as UTF-8 and appends the
 * text to a running packet until a chunk containing 'D' arrives. The text before that first 'D'
 * ends the packet, and StreamRead fires only when the packet ends with "sss". The loop ends when
 * StopThread clears the flag, the stream returns no bytes, or an I/O or disposal exception occurs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Java.IO;
using Java.Lang;
using Android.OS;
using Android.Content;
using Android.Widget;
using Android.Runtime;
using Android.App;

namespace ElectroTarget
{
    public class ReadThread : Thread
    {
        private readonly Stream input;
        /// <summary>
        /// Volatile so that a write from StopThread on another thread is seen by the loop's check.
        /// </summary>
        private volatile bool _running = true;
        public class StreamReadEventArgs : EventArgs
        {
            public string Data { get; }
            public string Packet { get; }

            public StreamReadEventArgs(string data, string packet) {
                Data = data;
                Packet = packet;
            }
        }

        public ReadThread(Stream input)
        {
            this.input = input;
        }
        public void StopThread()
        {
            _running = false;
        }
        public delegate void StreamReadEventHandler(object sender, StreamReadEventArgs e);

        public event StreamReadEventHandler StreamRead;

        protected void OnStreamRead(StreamReadEventArgs e) {
            StreamRead?.Invoke(this, e);
        }

        public override void Run()
        {
            base.Run();

// Buffer to store incoming data
            byte[] buffer = new byte[1024];

            // Variable to store the complete piece of data received
            string completeData = "";
            Sleep(1000);
            while (_running)
            {

                try
                {
                    // Blocks until data arrives, so StopThread takes effect only after this call
                    // returns.
                    int bytesRead = input.Read(buffer, 0, buffer.Length);
                    // Extract the actual data received
                    if (bytesRead <= 0)
                        break;

                    string receivedData = System.Text.Encoding.UTF8.GetString(buffer, 0, bytesRead);
                    if (!receivedData.Contains("D"))
                    {
                        completeData += receivedData;
                    }
                    else
                    {
                        // Text after the first 'D' in this chunk is dropped. Example: chunks "12s"
                        // then "ssD9" build the packet "12sss", so the event gets Data "ssD9" and
                        // Packet "12sss".
                        completeData += receivedData.Substring(0, receivedData.IndexOf('D'));
                        if (completeData.EndsWith("sss"))
                        {
                            StreamReadEventArgs args = new StreamReadEventArgs(receivedData, completeData);
                            OnStreamRead(args);
                        }
                        // Reset whether or not the event fired, so a packet without the "sss"
                        // ending is discarded.
                        completeData = "";
                    }
                }
                catch (Java.IO.IOException)
                {
                    // Handle IOException (when the stream is closed)
                    break;
                }
                catch (System.IO.IOException)
                {
                    // Handle IOException (when the peer drops the link)
                    break;
                }
                catch (System.ObjectDisposedException)
                {
                    // Handle ObjectDisposedException (when the stream is closed)
                    break;
                }
            }
        }
    }
}
