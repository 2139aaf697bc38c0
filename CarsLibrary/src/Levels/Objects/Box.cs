using CarsLibrary.DrawingSystem;

using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Rectangle box
    /// </summary>
    class Box : LevelObject
    {
        /// <summary>
        /// Sprite
        /// </summary>
        protected Sprite _box;

        /// <summary>
        /// Half height
        /// </summary>
        private float halfHeight;

        /// <summary>
        /// Collision body
        /// </summary>
        protected Body _body;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content manager</param>
        /// <param name="position">Position</param>
        public Box(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            // The body is created after the base constructor stores _scale, because CreateBody
            // multiplies the shape by _scale.
            _body = CreateBody(w, content, position);
        }

        /// <summary>
        /// Unload resources
        /// </summary>
        public override void Unload()
        {
            // The texture comes from the ContentManager. Disposing it here affects every object
            // that shares the same loaded asset.
            if (_box.Texture != null)
            {
                _box.Texture.Dispose();
            }
        }
        /// <summary>
        /// Create collision body
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="content">Content manager</param>
        /// <param name="position">Position</param>
        /// <returns></returns>
        protected virtual Body CreateBody(World w, ContentManager content, Vector2 position)
        {
            _box = new Sprite(content.Load<Texture2D>(GetSpriteName()));
            float halfWidth = ConvertUnits.ToSimUnits(_box.Texture.Width / 2);
            // halfHeight is half the texture height in sim units and does not include _scale. BoxStack
            // uses it as its stacking step.
            halfHeight = ConvertUnits.ToSimUnits(_box.Texture.Height / 2);
            // CreateRectangle takes half-extents, so the full body is the texture size times
            // _scale.
            PolygonShape shape = new PolygonShape(PolygonTools.CreateRectangle(halfWidth * _scale, halfHeight * _scale), 1);
            Body b = new Body(w);
            b.BodyType = BodyType.Dynamic;
            b.Position = position;
            Fixture f = b.CreateFixture(shape);
            // Mass is set after the fixture so the fixed value of 4 overrides the density-derived
            // mass.
            b.Mass = 4;
            b.Friction = 1;
            // Other code can recognise boxes in collisions by this UserData tag.
            b.UserData = "BOX";
            return b;
        }

        /// <summary>
        /// Get sprite name
        /// </summary>
        /// <returns></returns>
        public virtual string GetSpriteName()
        {
            return "Samples/box";
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public override string TagName()
        {
            return "box";
        }

        /// <summary>
        /// Set position
        /// </summary>
        /// <param name="p">Position</param>
        public void SetPosition(Vector2 p)
        {
            _body.Position = p;
        }

        /// <summary>
        /// Half height
        /// </summary>
        public float HalfHeight
        {
            get
            {
                return halfHeight;
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="gameTime">Current Time</param>
        public override void Update(GameTime gameTime)
        {
            // Only horizontal drift counts. A box can fall any height without being disabled.
            if (System.Math.Abs(_body.Position.X - originalPos.X) > GetActiveDistance())
            {
                Disable();
            }
        }

        /// <summary>
        /// Get ative distance
        /// </summary>
        /// <returns></returns>
        public virtual int GetActiveDistance()
        {
            return 10;
        }

        /// <summary>
        /// Draw
        /// </summary>
        /// <param name="sb">Spritebatch</param>
        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(_box.Texture, ConvertUnits.ToDisplayUnits(_body.Position),
                null, Color.White, _body.Rotation, _box.Origin, _scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Get body to track
        /// </summary>
        /// <returns></returns>
        public override Body GetTrackingBody()
        {
            return _body;
        }

        /// <summary>
        /// Disable
        /// </summary>
        protected override void Disable()
        {
            // Moving the body to Cat2 takes it out of the default collision category. Disable may
            // run again on later updates, and repeating it gives the same result.
            _body.CollisionCategories = Category.Cat2;
        }

        /// <summary>
        /// Width
        /// </summary>
        public override int Width
        {
            get
            {
                // Width is 0 when there is no texture, rather than throwing.
                if (_box.Texture != null)
                    return (int)(_box.Texture.Width * _scale);
                return 0;
            }
        }
    }
}
