/*
 * Level object made of a static rectangular board at the given position. It is drawn with a
 * light-grey pavement texture generated from that same shape. Update applies an angular impulse to
 * the board on every frame. GetTrackingBody, Draw and IsVisible all work from the board.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using CarsLibrary.DrawingSystem;
using FarseerPhysics;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics.Joints;

namespace CarsLibrary.Levels.Objects
{
    class Teeter : LevelObject
    {
        private Body _board;
        private Sprite _teeter;
        private Body _ground;
        private Sprite _base;
        private RevoluteJoint teeterAxis;
        private Vector2 _position;

        public Teeter(World w, float scale, ContentManager content, Vector2 position, Body ground)
            : base(w, scale, content, position)
        {
            _position = position;
            _ground = ground;
            _board = new Body(w);
            _board.BodyType = BodyType.Static;
            _board.Position = position;
            // The same plank shape is used for both the texture and the fixture, so the drawing
            // matches the collision outline.
            PolygonShape plank = new PolygonShape(PolygonTools.CreateRectangle(10f, 0.2f), 1);
            _teeter = new Sprite(AssetCreator.Instance.TextureFromShape(plank, MaterialType.Pavement, Color.LightGray, 1.2f));
            _board.CreateFixture(plank);
          
        }




        public override void Unload()
        {
            
        }

        public override Body GetTrackingBody()
        {
            return _board;
        }

        public override string TagName()
        {
            return "teeter";
        }

        public override void Draw(SpriteBatch sb)
        {
            // The board is drawn at scale 1, not _scale, while IsVisible measures with the texture
            // width times _scale.
            sb.Draw(_teeter.Texture, ConvertUnits.ToDisplayUnits(_board.Position), null, Color.White, _board.Rotation, _teeter.Origin, 1, SpriteEffects.None, 0);
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // The impulse is the same fixed -10 on every call and does not depend on the elapsed
            // time.
            _board.ApplyAngularImpulse(-10);
        }

        public override bool IsVisible(SpriteBatch sb,Camera2D camera)
        {            
            // Visibility is tested at the board's position, with the scaled texture width as the
            // size.
            return CarsLibrary.Cars.BaseObject.IsVisible(sb, camera, _board.Position, _teeter.Texture.Width * _scale) || CarsLibrary.Cars.BaseObject.IsVisible(sb, camera, _board.Position, _teeter.Texture.Width * _scale);
        }
    }
}
