/*
 * A heavy box that fades out and then switches itself off. Update adds the frame's elapsed
 * milliseconds to time. GetAlpha turns time into an alpha value with a floor of 100. When the
 * alpha reaches that floor, Update disables the block and Draw stops drawing it.
 */
using System;
using System.Linq;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;

namespace CarsLibrary.Levels.Objects
{
    class BlockObject : Box
    {
        /// <summary>
        /// Starts at 1 so the division in GetAlpha never divides by zero.
        /// </summary>
        int time = 1;
        private const int maxTime = 2000;

        public BlockObject(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            // The mass is set after the base constructor has built the body, and it replaces the
            // mass from the fixture density.
            _body.Mass = 100f;

        }


        public override void Update(GameTime gameTime)
        {
            time += gameTime.ElapsedGameTime.Milliseconds;
            if (GetAlpha() <= 100)
            {
                Disable();
            }
            base.Update(gameTime);
        }

     
        private int GetAlpha()
        {
            // Integer maths gives 255 at time 2000 and 127 at 4000. At 5100 the result is exactly
            // 100, so Update disables the block from then on.
            return Math.Max((255 * maxTime) / time, 100);
        }

        public override void Draw(SpriteBatch sb)
        {
            if (GetAlpha() <= 100) 
                return;
            Color c = Color.White;
            // While time is below maxTime the formula gives more than 255, which would wrap when
            // cast to byte. So the block stays fully opaque until then.
            if (time > maxTime)
            {

                float alpha = GetAlpha();
                c = Color.White;
                c.A = (byte)alpha;
                
            }
            sb.Draw(_box.Texture, ConvertUnits.ToDisplayUnits(_body.Position), null, c, _body.Rotation, _box.Origin, _scale, SpriteEffects.None, 0);
        }

        public override string GetSpriteName()
        {
            return "Samples/Prize/block100";
        }

        public override string TagName()
        {
            return string.Empty;
        }
    }
}
