/*
 * Base class for levels whose objects and vertex data come from XML assets. All reads go through a
 * static AssetManager, which must be set with SetAssetManager before any load. LoadFromXml turns
 * each child of the root element into a LevelObject, collects the checkpoints, and records the
 * finish line's X position. LoadVertices deserializes a vertex list with DataContractSerializer
 * and returns null if anything fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

using FarseerPhysics;
using FarseerPhysics.Common;
using System.Runtime.Serialization;
using FarseerPhysics.Dynamics;
using CarsLibrary.Levels.Objects;
using Microsoft.Xna.Framework.Content;

using Android.Content.Res;
using System.Xml;

namespace CarsLibrary.Levels
{
	public abstract class FileLevel
	{
		protected int finishX;

		private static AssetManager assets;
		
		public abstract string GetName();
		
		protected List<LevelObject> levelObjects = new List<LevelObject> ();
		static object lockObject = new object ();

		protected FileLevel ()
		{
		}

		protected string GetPartFileName (string partName)
		{
			// Every "/Levels" is removed, so "Levels/a" becomes "Verticles/Levels/a.bin" and then
			// "Verticles/a.bin".
			string res = "Verticles/" + partName + ".bin";
			return res.Replace ("/Levels", string.Empty);
		}

		protected void SaveVertices (string partName, List<Vertices> obj)
		{
		}

		protected List<Vertices> LoadVertices (string partName)
		{
			// Every exception is caught here, including a missing asset or an asset manager that
			// was never set, and the result is then null.
			try {
				Type[] types = new Type[] {
				typeof(List<Vertices>)
			};
				DataContractSerializer deserializer
					= new DataContractSerializer (typeof(List<Vertices>), types);
				// The ".bin" file is parsed as an XML document, not read as raw binary.
				XDocument doc = LoadDoc (GetPartFileName (partName));

				XmlReader xmlReader =  doc.CreateReader ();
                                using (xmlReader) {
					return (List<Vertices>)deserializer.ReadObject (xmlReader);
				}
			} catch (Exception ) {
			}
			return null;
		}
		
		internal void LoadFromXml (List<LevelObject> levelObjects, 
			List<Checkpoint> checkpoints, World world, 
			float scale, ContentManager content, Body compound, string xmlFileName)
		{
                        string filename = "Levels/" + xmlFileName + ".xml";
			XDocument doc = LoadDoc (filename);

			foreach (XElement xe in doc.Root.Elements()) {
				if (xe == null) {
					continue;
				}
				// Each element needs x, y and r attributes, because a missing one makes .Value
				// throw out of this method.
				LevelElement le = new LevelElement (xe.Name.LocalName, 
				                                    xe.Attribute ("x").Value, 
				                                    xe.Attribute ("y").Value, 
				                                    xe.Attribute ("r").Value);

				// The cast requires the concrete level to derive from BaseLevel.
				LevelObject obj = LevelObject.ReadFromXml (le, world,  
					scale, content, compound, (BaseLevel)this);
				
				levelObjects.Add (obj);
				if (obj is Checkpoint) {
					checkpoints.Add ((Checkpoint)obj);
				}
				if (obj is Finish) {
					// The position is truncated to an int, and when there are several Finish
					// objects the last one wins.
					finishX = (int)obj.GetTrackingBody ().Position.X;
				}
			}
		}

		private static XDocument LoadDoc (string fileName)
		{
			XDocument doc = null;
			// The stream is closed once loading is done, and the document stays fully in memory.
			using (Stream s = assets.Open (fileName)) {
				doc = XDocument.Load (s);
			}
			return doc;
		}

		public static void SetAssetManager (AssetManager a)
		{
			assets = a;
		}

		public virtual string GetSkyTextureFolder ()
		{
			return "Samples/";
		}

        public void SaveObjects()
        {
        }
    }
}
