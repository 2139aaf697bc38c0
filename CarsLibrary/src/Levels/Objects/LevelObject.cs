/*
 * Acts as the shared base for objects placed in a level. It stores each object's scale and spawn
 * position, and it converts objects to and from a one-line XML element. ReadFromXml maps a
 * LevelElement's name to a concrete type, builds it at the parsed x and y, and then applies the
 * parsed rotation. ToXml writes the tracking body's position and rotation back in the same format,
 * using the invariant culture, so a saved element can be read back in. Subclasses supply the body
 * through GetTrackingBody, which SetRotation and ToXml rely on. Update and Disable are empty hooks
 * for subclasses.
 */
using CarsLibrary.Cars;

using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using System;

using System.Globalization;
using System.Xml.Linq;
namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Level Object
    /// </summary>
    public abstract class LevelObject : BaseObject
    {
        /// <summary>
        /// Original coordinates
        /// </summary>
        protected Vector2 originalPos;

        /// <summary>
        /// Is levle in edit mode
        /// </summary>
        public static bool IsEditMode;

        /// <summary>
        /// Unload resources
        /// </summary>
        public abstract void Unload();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content loader</param>
        /// <param name="position">Position</param>
        public LevelObject(World w, float scale, ContentManager content, Vector2 position)
        {
            // This runs before any subclass constructor body, so `_scale` is already set when, for
            // example, Box's constructor calls CreateBody, which multiplies the texture size by
            // it.
            _scale = scale;
            // This keeps the spawn position. Box.Update compares the body's current X against it
            // to decide when to disable the box.
            originalPos = position;
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public virtual string TagName()
        {
            // An empty name is the default. Box, BoxStack, Bridge, Ice, Block and the sign types
            // shown here override it with the string that ReadFromXml switches on.
            return string.Empty;
        }

        /// <summary>
        /// Set rotation angle
        /// </summary>
        /// <param name="r">Rotation</param>
        public void SetRotation(float r)
        {
            // Only the tracking body is rotated: the first box of a BoxStack, or the static start
            // plank of a Bridge. This must run after the subclass has created that body.
            GetTrackingBody().Rotation = r;
        }

        /// <summary>
        /// Read object from XML element
        /// </summary>
        /// <param name="elem">XML element</param>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content loader</param>
        /// <param name="ground">Ground</param>
        /// <param name="lev">Level</param>
        /// <returns></returns>
        public static LevelObject ReadFromXml
        (LevelElement elem, World w, float scale, ContentManager content, Body ground, BaseLevel lev)
        {
            // Parsing with the invariant culture reads "1.5" the same way on every system locale,
            // which matches the format ToXml writes. Malformed text makes float.Parse throw.
            float x = float.Parse(elem.X, CultureInfo.InvariantCulture);
            float y = float.Parse(elem.Y, CultureInfo.InvariantCulture);

            LevelObject ret = null;
            // A name with no matching case leaves `ret` null, so the method returns null and no
            // rotation is parsed.
            switch(elem.Name)
            {
                case "box":
                    ret = new Box(w, scale, content, new Vector2(x, y));
                    break;
                case "ice":
                    ret = new Ice(w, scale, content, new Vector2(x, y));
                    break;
                case "wood150":
                    ret = new Wood150(w, scale, content, new Vector2(x, y));
                    break;
                case "wood150b":
                    ret = new Wood150_2(w, scale, content, new Vector2(x, y));
                    break;
                case "wood400":
                    ret = new Wood400(w, scale, content, new Vector2(x, y));
                    break;
                case "wood4002":
                    ret = new Wood400_2(w, scale, content, new Vector2(x, y));
                    break;
                case "stack":
                    // A "stack" element always builds exactly three boxes; the XML element carries
                    // no count.
                    ret = new BoxStack(w, scale, content, new Vector2(x, y), 3);
                    break;
                case "bridge":
                    ret = new Bridge(w, scale, content, new Vector2(x, y));
                    break;
                case "sign":
                    ret = new Sign(w, scale, content, new Vector2(x, y));
                    break;
                case "cactus":
                    ret = new Cactus(w, scale, content, new Vector2(x, y));
                    break;
                case "palm":
                    ret = new Palm(w, scale, content, new Vector2(x, y));
                    break;
                case "tractor":
                    ret = new Tractor(w, scale, content, new Vector2(x, y));
                    break;
                case "boss":
                    ret = new Boss(w, scale, content, new Vector2(x, y));
                    break;
                case "block":
                    ret = new Block(w, scale, content, new Vector2(x, y));
                    break;
                case "round":
                    ret = new Round(w, scale, content, new Vector2(x, y));
                    break;
                case "big_round":
                    ret = new BigRound(w, scale, content, new Vector2(x, y));
                    break;
                case "checkpoint":
                    ret = new Checkpoint(w, scale, content, new Vector2(x, y));
                    break;
                case "finish":
                    ret = new Finish(w, scale, content, new Vector2(x, y));
                    break;
                case "money":
                    ret = new Money(w, scale, content, new Vector2(x, y));
                    break;
                case "dynamite":
                    ret = new Dynamite(w, scale, content, new Vector2(x, y));
                    break;
                case "big_dynamite":
                    ret = new DynamiteObject(w, scale, content, new Vector2(x, y));
                    break;
                case "drop":
                    ret = new Drop(w, scale, content, new Vector2(x, y));
                    break;
                case "turbo":
                    ret = new Turbo(w, scale, content, new Vector2(x, y));
                    break;
                case "teeter":
                    // Teeter is the only type here that also receives the ground body.
                    ret = new Teeter(w, scale, content, new Vector2(x, y), ground);
                    break;
            }
            if (ret != null)
            {
                // The rotation is applied after construction, so every object is first built
                // unrotated and then turned by SetRotation.
                ret.SetRotation(float.Parse(elem.R, CultureInfo.InvariantCulture));
            }
            return ret;
        }

        /// <summary>
        /// Write to XML
        /// </summary>
        /// <returns></returns>
        public virtual string ToXml()
        {
            // For example, a Box at (3.5, -2) with rotation 0 is written as `<box x="3.5" y="-2"
            // r="0"/>`.
            string str = "<{0} x=\"{1}\" y=\"{2}\" r=\"{3}\"/>";
            object[] o = new object[4];
            o[0] = TagName();
            // The invariant culture keeps "." as the decimal separator, so ReadFromXml can parse
            // the value back.
            o[1] = GetTrackingBody().Position.X.ToString(CultureInfo.InvariantCulture);
            o[2] = GetTrackingBody().Position.Y.ToString(CultureInfo.InvariantCulture);
            o[3] = GetTrackingBody().Rotation.ToString(CultureInfo.InvariantCulture);

            return string.Format(str, o);
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="gameTime">Current Time</param>
        public virtual void Update(GameTime gameTime)
        {

        }

        /// <summary>
        /// Disale object
        /// </summary>
        protected virtual void Disable()
        {

        }
    }
}
