/*
 * Builds a hanging bridge in the Farseer physics world. A static start plank, ten dynamic planks
 * and a slightly tilted static end plank are chained together by revolute joints. Every plank uses
 * one rectangle shape and one texture generated from that shape. Draw renders each body with that
 * texture at the body's own position and rotation. The static start body is the tracking body, so
 * the inherited ToXml saves the start plank's position and SetRotation turns only that plank.
 */
using CarsLibrary.Cars;

using CarsLibrary.DrawingSystem;

using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;

using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Bridge
    /// </summary>
    class Bridge : LevelObject
    {
        /// <summary>
        /// Sprite
        /// </summary>
        private Sprite _bridge;
        /// <summary>
        /// Left joint
        /// </summary>
        private Body start;
        /// <summary>
        /// Right joint
        /// </summary>
        private Body end;
        /// <summary>
        /// Segments
        /// </summary>
        private List<Body> _bridgeSegments = new List<Body>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content manager</param>
        /// <param name="position">Position</param>
        public Bridge(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            const float width = 1.7f;
            const float height = 0.225f;

            // The shape has density 1 and is shared by all twelve bodies. The sprite texture is
            // generated from this same shape, so the drawn plank outline follows the shape's
            // vertices.
            PolygonShape shape = new PolygonShape(PolygonTools.CreateRectangle(width, height), 1f);
            _bridge = new Sprite(AssetCreator.Instance.TextureFromShape(shape, MaterialType.Dots, Color.SandyBrown, 1f));

            start = new Body(w);
            start.Position = position;
            start.BodyType = BodyType.Static;
            Fixture f = start.CreateFixture(shape);
            // A friction of 20 is set on every plank fixture.
            f.Friction = 20;
            start.Mass = 5;

            //end
            end = new Body(w);
            end.BodyType = BodyType.Static;
            // The end plank is tilted by -0.1 radians. Draw uses `end.Rotation`, so the sprite
            // shows the same tilt.
            end.Rotation = -0.1f;
            f = end.CreateFixture(shape);
            f.Friction = 20;
            end.Mass = 5;

            // `prevBody` walks along the chain, so each new plank is hinged to the body just
            // before it, starting with the static start plank.
            Body prevBody = start;
            //Bridge planks
            int numberOfBridgeSegments = 10;
            for (int i = 1; i <= numberOfBridgeSegments; i++)
            {
                Body b = new Body(w);
                b.BodyType = BodyType.Dynamic;
                // Planks are spaced (1.7 + 1) = 2.7 units apart to the right of `position`, at the
                // same Y. For i = 1..10, that gives X offsets of 2.7 up to 27.0.
                b.Position = new Vector2(position.X + (width + 1) * i, position.Y);
                b.Mass = 5;
                f = b.CreateFixture(shape);
                f.Friction = 20;
                // A low restitution of 0.02 is set on each plank fixture.
                f.Restitution = 0.02f;
                // The joint hinges the new plank to the previous body so the chain can swing. The
                // -UnitX anchor points back toward that previous body, which has the lower X.
                RevoluteJoint rj = JointFactory.CreateRevoluteJoint(w, prevBody, b, -Vector2.UnitX);
                prevBody = b;
                _bridgeSegments.Add(b);
            }
            // The end plank is placed after the loop, at offset 2.7 × 11 = 29.7, which continues
            // the spacing one step past the last plank.
            end.Position = new Vector2(position.X + (width + 1) * (numberOfBridgeSegments + 1), position.Y);
            // This joint links the static end to the last plank, which `prevBody` holds after the
            // loop. The body order is reversed and the anchor is +UnitX, so it mirrors the joints
            // above.
            RevoluteJoint r = JointFactory.CreateRevoluteJoint(w, end, prevBody, Vector2.UnitX);
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public override string TagName()
        {
            // This string matches the "bridge" case in LevelObject.ReadFromXml.
            return "bridge";
        }

        /// <summary>
        /// Unload resources
        /// </summary>
        public override void Unload()
        {
            
        }

        /// <summary>
        /// Draw
        /// </summary>
        /// <param name="sb">Spritebatch</param>
        public override void Draw(SpriteBatch sb)
        {
            // The bridge is drawn at scale 1 rather than `_scale`. The start and end planks are
            // drawn with the same texture and origin as the dynamic ones.
            sb.Draw(_bridge.Texture,
                    ConvertUnits.ToDisplayUnits(start.Position),
                    null,
                    Color.White,
                    start.Rotation,
                    _bridge.Origin,
                    1f,
                    SpriteEffects.None,
                    0);
            sb.Draw(_bridge.Texture,
                    ConvertUnits.ToDisplayUnits(end.Position),
                    null,
                    Color.White,
                    end.Rotation,
                    _bridge.Origin,
                    1f,
                    SpriteEffects.None,
                    0);
            for (int i=0;i<_bridgeSegments.Count;i++)
                sb.Draw(_bridge.Texture,
                        ConvertUnits.ToDisplayUnits(_bridgeSegments[i].Position),
                        null,
                        Color.White,
                        _bridgeSegments[i].Rotation,
                        _bridge.Origin,
                        1f,
                        SpriteEffects.None,
                        0);
        }

        /// <summary>
        /// Get body to track
        /// </summary>
        /// <returns></returns>
        public override Body GetTrackingBody()
        {
            // Because `start` is static, the tracked position stays where the constructor put it
            // while the dynamic planks move.
            return start;
        }
        /// <summary>
        /// Check if visible at screen
        /// </summary>
        /// <param name="sb">Spritebatch</param>
        /// <param name="camera">Camera</param>
        /// <returns></returns>
        public override bool IsVisible(SpriteBatch sb, Camera2D camera)
        {
            // Every plank is tested, so the bridge counts as visible while any plank is on screen.
            for (int i = 0; i < _bridgeSegments.Count; i++)
                if (IsVisible(sb, camera, _bridgeSegments[i].Position, _bridge.Texture.Width * _scale))
                    return true;
            // Only the ten dynamic planks are tested, so the static start and end planks alone do
            // not make the bridge count as visible.
            return false;
        }
    }
}
