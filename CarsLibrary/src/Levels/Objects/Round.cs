/*
 * Round dynamic object. CreateBody is overridden to build a circle body instead of the base shape,
 * and it also loads the sprite into _box.
 */
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Collision.Shapes;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using CarsLibrary.DrawingSystem;

namespace CarsLibrary.Levels.Objects
{
    class Round : Box
    {
        public Round(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
           
        }

        protected override Body CreateBody(World w, ContentManager content, Vector2 position)
        {
            _box = new Sprite(content.Load<Texture2D>(GetSpriteName()));
            // Width / 2 is integer division, so a 65-pixel texture gives the simulation length of
            // 32 pixels.
            float halfWidth = ConvertUnits.ToSimUnits(_box.Texture.Width / 2);

            // The radius is half the texture width times _scale. The density of 1 is replaced once
            // Mass is set below.
            CircleShape s = new CircleShape(halfWidth * _scale, 1);
            Body b = new Body(w);
            b.BodyType = BodyType.Dynamic;
            b.Position = position;
            b.CreateFixture(s);
            // Setting Mass after the fixture exists overrides the mass worked out from the
            // density.
            b.Mass = 4;
            b.Friction = 1;
            return b;

            
        }




        public override string GetSpriteName()
        {
            return "Samples/round";
        }

        public override string TagName()
        {
            return "round";
        }
    }
}
