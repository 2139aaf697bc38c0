/*
 * End-of-race banners. BaseMessage loads a texture from Samples/Messages plus the name the
 * subclass gives, centres it on the given point and draws it only while Visible. Changing Visible
 * from false to true plays the finish sound. WinnerMessage also draws a cup next to its banner.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using CarsLibrary.ScreenSystem;

namespace CarsLibrary.Messages
{
    /// <summary>
    /// Base messages: winner / loser
    /// </summary>
    abstract class BaseMessage
    {
        protected Texture2D _texture;
        bool visible;
        protected abstract string GetTextureName();

        public BaseMessage(World w, float scale, ContentManager content, Vector2 position)
        {
            // GetTextureName is virtual and is called from this constructor, so overrides run
            // before the subclass constructor body. Here they only return constants.
            _texture = content.Load<Texture2D>("Samples/Messages/" + GetTextureName());
            // Both the old value and the new value are false, so no sound plays.
            Visible = false;
            // Position is the top-left corner, so a 200×100 texture centred on (400, 240) is drawn
            // from (300, 190).
            Position = new Vector2(position.X - _texture.Width / 2, position.Y - _texture.Height / 2);
        }
        public Vector2 Position { get; set; }

        public bool Visible
        {
            get { return visible; }
            set {
                // The sound plays only on a change from false to true. Setting true again while
                // already visible is silent.
                if (!visible)
                {
                    if (value)
                    {
                        CarsLibrary.ScreenSystem.Sound.PlayFinish();
                    }
                }
                visible = value; }
        }
        
        public virtual void Draw(SpriteBatch sb)
        {
            if (Visible)
            {
                sb.Draw(_texture, Position, Color.White);
            }
        }

        public float Height
        {
            get { return _texture.Height; }
        }
    }

    class LoserMessage : BaseMessage
    {
        public LoserMessage(World w, float scale, ContentManager content, Vector2 position):base(w,scale,content,position)
        {

        }

        protected override string GetTextureName()
        {
            return "looser";
        }
    }

    class WinnerMessage : BaseMessage
    {
        private Texture2D _cupTexture;
        private Vector2 _prizePos;

        public WinnerMessage(World w, float scale, ContentManager content, Vector2 position) : base(w, scale, content, position)
        {
            _cupTexture = content.Load<Texture2D>("Samples/cup");
            // The cup's right edge touches the banner's left edge, and their bottom edges line up.
            // For example, a 100-high banner at y 190 and an 80-high cup put the cup at y 210, and
            // both end at 290.
            _prizePos=Position- new Vector2(_cupTexture.Width,_cupTexture.Height-_texture.Height);
        }

        protected override string GetTextureName()
        {
            return "winner";
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
            if (Visible)
            {
                sb.Draw(_cupTexture, _prizePos, Color.White);
            }
        }
    }
}
