using CarsLibrary.DrawingSystem;
using System.Collections.Generic;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace CarsLibrary.Levels.Objects
{
    /// <summary>
    /// Stack of boxes
    /// </summary>
    class BoxStack : LevelObject
    {
        /// <summary>
        /// List of boxes
        /// </summary>
        private List<Box> list=new List<Box>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="w">World</param>
        /// <param name="scale">Scale</param>
        /// <param name="content">Content manager</param>
        /// <param name="position">Position</param>
        /// <param name="number">Number of boxes in the stack</param>
        public BoxStack(World w, float scale, ContentManager content, Vector2 position,int number)
            : base(w, scale, content, position)
        {
            // If number is 0 or less, the list stays empty and GetTrackingBody will throw.
            for (int i = 0; i < number; i++)
            {
                // Each box is first built at the base position and then moved, because HalfHeight is
                // known only after its texture has loaded.
                Box b = new Box(w, scale, content, position);
                // Each box sits halfHeight (half-height, unscaled) higher than the one below. For 3 boxes
                // of half-height 0.5, the Y values are y, y-0.5 and y-1.0, so the boxes overlap
                // unless the physics engine separates them.
                b.SetPosition(new Vector2(position.X,position.Y-b.HalfHeight*i));
                list.Add(b);
            }
        }

        /// <summary>
        /// Unload resources
        /// </summary>
        public override void Unload()
        {
            
        }

        /// <summary>
        /// Get XML tag name
        /// </summary>
        /// <returns></returns>
        public override string TagName()
        {
            return "stack";
        }


        /// <summary>
        /// Draw
        /// </summary>
        /// <param name="sb">Spritebatch</param>
        public override void Draw(SpriteBatch sb)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Draw(sb);
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="gameTime">Current Time</param>
        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Update(gameTime);
            }
        }
        /// <summary>
        /// Ger tracking body
        /// </summary>
        /// <returns></returns>
        public override Body GetTrackingBody()
        {
            // The bottom box stands for the whole stack when it is saved, rotated or tracked.
            return list[0].GetTrackingBody();
        }
        
        /// <summary>
        /// Check if visible at screen
        /// </summary>
        /// <param name="sb">Spritebatch</param>
        /// <param name="camera">Camera</param>
        /// <returns></returns>
        public override bool IsVisible(SpriteBatch sb, Camera2D camera)
        {
            bool res = false;
            for (int i = 0; i < list.Count; i++)
            {
                // The stack counts as visible if any of its boxes is on screen.
                res = res || list[i].IsVisible(sb, camera);
            }
            return res;
        }
    }
}
