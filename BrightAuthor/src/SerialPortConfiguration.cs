/*
 * Holds one serial port's line settings as strings plus a flag for inverted signals, and writes
 * and reads them as the attributes of a single SerialPortConfiguration element. The port number is
 * passed in when writing and handed back through an out parameter when reading, so the caller can
 * key each configuration by its port.
 */
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// The settings of one serial port of the player, kept with the user preferences as one
    /// SerialPortConfiguration element whose attributes hold the values.
    /// </summary>
    public class SerialPortConfiguration
    {
        public string BaudRate { get; set; }
        public string DataBits { get; set; }
        public string Parity { get; set; }
        public string StopBits { get; set; }
        public string Protocol { get; set; }
        public string SendEol { get; set; }
        public string ReceiveEol { get; set; }
        public bool InvertSignals { get; set; }

        public void WriteToXml(XmlWriter writer, int portNumber)
        {
            writer.WriteStartElement("SerialPortConfiguration");
            writer.WriteAttributeString("port", portNumber.ToString());
            writer.WriteAttributeString("baudRate", BaudRate);
            writer.WriteAttributeString("dataBits", DataBits);
            writer.WriteAttributeString("parity", Parity);
            writer.WriteAttributeString("stopBits", StopBits);
            writer.WriteAttributeString("protocol", Protocol);
            writer.WriteAttributeString("sendEol", SendEol);
            writer.WriteAttributeString("receiveEol", ReceiveEol);
            // bool.ToString gives True or False, the exact spelling ReadXml compares against.
            writer.WriteAttributeString("invertSignals", InvertSignals.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the element the reader stands on; portNumber is -1 when it names no port.
        /// </summary>
        public static SerialPortConfiguration ReadXml(XmlReader reader, out int portNumber)
        {
            // GetAttribute returns null for a missing attribute and int.TryParse fails on null, so
            // a missing or non-numeric port both give -1.
            if (!int.TryParse(reader.GetAttribute("port"), out portNumber))
            {
                portNumber = -1;
            }

            // Only attributes are read and the reader is not moved; each absent attribute takes a
            // default, so no baudRate gives 115200, and InvertSignals is true only for the exact
            // text True.
            return new SerialPortConfiguration
            {
                BaudRate = reader.GetAttribute("baudRate") ?? "115200",
                DataBits = reader.GetAttribute("dataBits") ?? "8",
                Parity = reader.GetAttribute("parity") ?? "N",
                StopBits = reader.GetAttribute("stopBits") ?? "1",
                Protocol = reader.GetAttribute("protocol") ?? "ASCII",
                SendEol = reader.GetAttribute("sendEol") ?? "CR",
                ReceiveEol = reader.GetAttribute("receiveEol") ?? "CR",
                InvertSignals = reader.GetAttribute("invertSignals") == "True"
            };
        }
    }
}
