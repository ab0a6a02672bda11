using System;
using System.Xml.Serialization;
using System.IO;

namespace Brinonex.Els.CommonClasses
{
	/// <summary> 
	/// 
	/// XMLSettings serializer class
	/// 
	/// This class is the wrapper class for the C# XML serializer library written
	/// by Microsoft.Net developers - It simply hides the "ugly" generic serializer
	/// interface calls from the rest of the code.
	///
	/// </summary>
	public class XMLSettingsSerializer 
	{
		/// <summary>
		/// Result of the last Deserialize call; the unknown-content handlers clear it while the
		/// serializer runs, so an instance should not be shared by overlapping calls.
		/// </summary>
		bool m_bDeserializeSucceeded;

		/// <summary>
		/// Class constructor
		/// </summary>
		public XMLSettingsSerializer()
		{
			m_bDeserializeSucceeded = true;
		}

		/// <summary>
		/// Event handler for handling unknown XML attributes.
		/// </summary>
		/// <param name="sender">Object causing the event to be occured.</param>
		/// <param name="e">Event data.</param>
		void Serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			// Any attribute the target type does not map counts as failure, even though the
			// serializer itself would simply skip it.
			m_bDeserializeSucceeded = false;
		}

		/// <summary>
		/// Event handler for handling unknown XML elements.
		/// </summary>
		/// <param name="sender">Object causing the event to be occured.</param>
		/// <param name="e">Event data.</param>
		void Serializer_UnknownElement(object sender, XmlElementEventArgs e)
		{
			m_bDeserializeSucceeded = false;
		}

		/// <summary>
		/// Event handler for handling unknown XML nodes.
		/// </summary>
		/// <param name="sender">Object causing the event to be occured.</param>
		/// <param name="e">Event data.</param>
		void Serializer_UnknownNode(object sender, XmlNodeEventArgs e)
		{
			// Also raised for unmapped elements and attributes, so each such item may clear the
			// flag twice; the result is the same.
			m_bDeserializeSucceeded = false;
		}

		/// <summary>
		/// Registers for serializer events.
		/// </summary>
		/// <param name="serializer">XMLSerializer object</param>
		void RegisterSerializerEvents(XmlSerializer serializer)
		{
			// Register our event handler for unknown elements in the xml stream
			serializer.UnknownAttribute += new XmlAttributeEventHandler(Serializer_UnknownAttribute); 
			serializer.UnknownElement	+= new XmlElementEventHandler(Serializer_UnknownElement); 
			serializer.UnknownNode		+= new XmlNodeEventHandler(Serializer_UnknownNode); 
		}
		
		
		/// <summary>
		/// Performs a deserialization from an XML string to ELS objects.
		/// </summary>
		/// <param name="sXML">XML string.</param>
		/// <param name="obj">ELS object.</param>
		/// <param name="iObjType"> 0=Method, 1=Config, 2=Control, 3=Status.</param>
		/// <returns>True for success.</returns>
		public bool Deserialize(string sXML, ref object obj, int iObjType)
		{
			// create an XmlSerializer instance to serialize a Settings object
			XmlSerializer serializer;

			// deserialize back into a new object
			StringReader sr = new StringReader(sXML);

			// always clear the flag before deserializing...
			m_bDeserializeSucceeded = true;

			// Type codes 4 to 7 select the same types as 0 to 3. Any other code leaves obj
			// unchanged and returns true, so an unknown type code is not reported as failure.
			switch (iObjType)
			{
				case (0):
				case (4):

					// create an XmlSerializer instance to serialize a Method object
					serializer = new XmlSerializer(typeof(Brinonex.Els.CommonClasses.Method));
					// Handlers must be attached before Deserialize runs, or unknown content would
					// be skipped silently and reported as success.
					RegisterSerializerEvents(serializer);
					try
					{
						// obj is replaced only when parsing completes; on an exception it keeps
						// the value the caller passed in.
						obj = (Method)serializer.Deserialize(sr);
					}
					catch
					{
						// Malformed XML, a wrong root element or unconvertible values all end up
						// here and are reported as a false result rather than thrown.
						m_bDeserializeSucceeded = false;
					}
					break;
				case (1):
				case (5):
					// create an XmlSerializer instance to serialize a Config object
					serializer = new XmlSerializer(typeof(Brinonex.Els.CommonClasses.Config));
					RegisterSerializerEvents(serializer);
					try
					{
						obj = (Config)serializer.Deserialize(sr);
					}
					catch
					{
						m_bDeserializeSucceeded = false;
					}
					break;
				case (2):
				case (6):
					// create an XmlSerializer instance to serialize a Control object
					serializer = new XmlSerializer(typeof(Brinonex.Els.CommonClasses.Control));
					RegisterSerializerEvents(serializer);
					try
					{
						obj = (Control)serializer.Deserialize(sr);
					}
					catch
					{
						m_bDeserializeSucceeded = false;
					}
					break;
				case (3):
				case (7):
					// create an XmlSerializer instance to serialize a Status object
					serializer = new XmlSerializer(typeof(Brinonex.Els.CommonClasses.Status));
					RegisterSerializerEvents(serializer);
					try
					{
						obj = (Status)serializer.Deserialize(sr);
					}
					catch
					{
						m_bDeserializeSucceeded = false;
					}
					break;

				default:
				break;
			}
		
			// Runs on every path, because every exception from Deserialize is caught above.
			sr.Close();
			return m_bDeserializeSucceeded;
		}

		/// <summary>
		/// Performs a serialization from an ELS object to an XML string.
		/// </summary>
		/// <param name="obj">ELS object.</param>
		/// <param name="iObjType"> 0=Method, 1=Config, 2=Control, 3=Status.</param>
		/// <returns></returns>
		public string Serialize(object obj, int iObjType)
		{
			// create an XmlSerializer instance to serialize a Settings object
			XmlSerializer serializer;

			// Create an instance of the StringWriter Class to hold the output
			StringWriter sw = new StringWriter();

			// Same type codes as Deserialize. An unknown code writes nothing and returns an empty
			// string. Here the cast and Serialize are not wrapped, so an object of the wrong type
			// or a serializer error throws to the caller.
			switch (iObjType)
			{
				case (0):
				case (4):
					// create an XmlSerializer instance to serialize a Method object
					serializer = new XmlSerializer(typeof(Brinonex.Els.CommonClasses.Method));
					serializer.Serialize(sw, (Method)obj);
					break;
				case (1):
				case (5):
					// create an XmlSerializer instance to serialize a Config object
					serializer = new XmlSerializer(typeof(Brinonex.Els.CommonClasses.Config));
					serializer.Serialize(sw, (Config)obj);
					break;
				case (2):
				case (6):
					// create an XmlSerializer instance to serialize a Control object
					serializer = new XmlSerializer(typeof(Brinonex.Els.CommonClasses.Control));
					serializer.Serialize(sw, (Control)obj);
					break;
				case (3):
				case (7):
					// create an XmlSerializer instance to serialize a Status object
					serializer = new XmlSerializer(typeof(Brinonex.Els.CommonClasses.Status));
					serializer.Serialize(sw, (Status)obj);
					break;
				
				default:
					break;
			}

			// Output is taken before the writer is closed.
			string sSerializedData = sw.ToString();
			sw.Close();
    
			//Return the serialized data
			return (sSerializedData);
		}		
	}
}
