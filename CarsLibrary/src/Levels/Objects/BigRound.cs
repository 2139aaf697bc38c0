using CarsLibrary.DrawingSystem;

using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Wooden cricle
    /// </summary>
    class BigRound : Round
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content manager</param>
        /// <param name="position">Position</param>
        public BigRound(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {

        }

        /// <summary>
        /// Create collision body
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="content">Content</param>
        /// <param name="position">Position</param>
        /// <returns></returns>
        protected override Body CreateBody(World w, ContentManager content, Vector2 position)
        {
            // The texture must load before the radius is taken from its width. The sprite also
            // sets _box, which Box.Draw and Width rely on.
            _box = new Sprite(content.Load<Texture2D>(GetSpriteName()));
            // Integer division halves the pixel width before conversion, so an odd width loses
            // half a pixel.
            float halfWidth = ConvertUnits.ToSimUnits(_box.Texture.Width / 2);
            // The radius is half the texture width times the scale, so the body matches the drawn
            // sprite.
            CircleShape shape = new CircleShape(halfWidth * _scale, 1);

            Body b = new Body(w);
            b.BodyType = BodyType.Dynamic;
            b.Position = position;
            b.CreateFixture(shape);
            // Setting Mass after CreateFixture overrides the mass the density-1 shape gave. The
            // reverse order would be reset by the fixture.
            b.Mass = 8;
            b.Friction = 1;
            return b;
        }

        /// <summary>
        /// Get ative distance
        /// </summary>
        /// <returns></returns>
        public override int GetActiveDistance()
        {
            // Box.Update disables the circle once it moves more than 4 units horizontally from
            // where it was placed.
            return 4;
        }

        /// <summary>
        /// Get sprite name
        /// </summary>
        /// <returns></returns>
        public override string GetSpriteName()
        {
            return "Samples/big_round";
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public override string TagName()
        {
            return "big_round";
        }
    }
}
