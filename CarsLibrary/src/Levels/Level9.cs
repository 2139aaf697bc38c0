/*
 * Supplies level 9's data as constants: number and name, fifteen terrain texture names, start
 * coordinates, sky texture folder and name, and two cars. It is the only one of these levels to
 * field the Vintage car.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision.Shapes;

using CarsLibrary.Cars;

namespace CarsLibrary.Levels
{
	public class Level9 : Level {

        public Level9()
        {
        }

		public override int GetNumber()
		{
			return 9;
		}

        protected override void InitLand()
        {
            // Each call starts a new list, so names never pile up; the fifteen entries follow
            // Levels/9/level9_N with N running 1 to 15.
            textureNames = new List<string>();
            textureNames.Add("Levels/9/level9_1");
            textureNames.Add("Levels/9/level9_2");
            textureNames.Add("Levels/9/level9_3");
            textureNames.Add("Levels/9/level9_4");
            textureNames.Add("Levels/9/level9_5");
            textureNames.Add("Levels/9/level9_6");
            textureNames.Add("Levels/9/level9_7");
            textureNames.Add("Levels/9/level9_8");
            textureNames.Add("Levels/9/level9_9");
            textureNames.Add("Levels/9/level9_10");
            textureNames.Add("Levels/9/level9_11");
            textureNames.Add("Levels/9/level9_12");
            textureNames.Add("Levels/9/level9_13");
            textureNames.Add("Levels/9/level9_14");
            textureNames.Add("Levels/9/level9_15");
        }

        public override float GetCarsStartY()
        {
            return -14.5f;
        }

        public override float GetCarsStartX()
        {
            return 9f;
        }

        /// <summary>
        /// Two units short of the cars' start X of 9.
        /// </summary>
        public override float GetPlayerStartX()
        {
            return 7f;
        }

        public override string GetName()
        {
            return "level9";
        }

        public override string GetSkyTextureName()
        {
            return "field";
        }

        public override string GetSkyTextureFolder()
        {
            return "Levels/9";
        }

        protected override void InitCars()
        {
            Cars = new List<BaseCar>();
			// Each constructor takes _world, _scale and _content, so those fields need values
			// before InitCars. With start X 9 and start Y -14.5, the Vintage starts at (24, -14.5)
			// and the Chopper at (17, -14.5).
			Cars.Add(new Vintage(_world, _scale, _content, new Vector2(15 + GetCarsStartX(), GetCarsStartY())));
			Cars.Add(new Chopper(_world, _scale, _content, new Vector2(8 + GetCarsStartX(), GetCarsStartY())));
        }
    }
}
