using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using FarseerPhysics.Dynamics;

namespace CarsLibrary.DrawingSystem
{
	/// <summary>
	/// A 2D camera over the window. View maps display units (the pixels objects are drawn at,
	/// ConvertUnits.ToDisplayUnits of their sim position) to the window: the camera position goes
	/// to the window centre, then the view is rotated by Rotation and scaled by Zoom about it.
	/// Position is given in sim units, like the bodies it is set from; MinPosition and MaxPosition
	/// are in display units (pixels), and hold the camera's centre between them when they differ.
	/// With tracking enabled, Update moves the camera onto the tracking body.
	/// </summary>
	public class Camera2D
	{
		private readonly GraphicsDevice _graphics;
		/// <summary>
		/// The camera's centre in display units.
		/// </summary>
		private Vector2 _position;
		private Vector2 _minPosition;
		private Vector2 _maxPosition;
		private float _rotation;
		private float _minRotation;
		private float _maxRotation;
		private float _zoom;

		public Camera2D(GraphicsDevice graphics)
		{
			_graphics = graphics;
			ResetCamera();
		}

		/// <summary>
		/// Moves the camera's centre to a point in sim units, held within the position limits.
		/// </summary>
		public Vector2 Position
		{
			set { _position = ClampPosition(ConvertUnits.ToDisplayUnits(value)); }
		}

		public Vector2 MinPosition
		{
			set { _minPosition = value; _position = ClampPosition(_position); }
		}

		public Vector2 MaxPosition
		{
			set { _maxPosition = value; _position = ClampPosition(_position); }
		}

		/// <summary>
		/// Rotation in radians, held within MinRotation and MaxRotation when they differ.
		/// </summary>
		public float Rotation
		{
			set { _rotation = _minRotation != _maxRotation ? MathHelper.Clamp(value, _minRotation, _maxRotation) : value; }
		}

		public float MinRotation
		{
			set { _minRotation = value; }
		}

		public float MaxRotation
		{
			set { _maxRotation = value; }
		}

		public float Zoom
		{
			set { _zoom = value; }
		}

		public Body TrackingBody { private get; set; }

		public bool EnableTracking { private get; set; }

		public Matrix View
		{
			get
			{
				Viewport vp = _graphics.Viewport;
				return Matrix.CreateTranslation(-_position.X, -_position.Y, 0f) *
					Matrix.CreateRotationZ(-_rotation) *
					Matrix.CreateScale(_zoom, _zoom, 1f) *
					Matrix.CreateTranslation(vp.Width / 2f, vp.Height / 2f, 0f);
			}
		}

		/// <summary>
		/// Where a point in sim units appears in the window, in pixels.
		/// </summary>
		public Vector2 ConvertWorldToScreen(Vector2 location)
		{
			return Vector2.Transform(ConvertUnits.ToDisplayUnits(location), View);
		}

		/// <summary>
		/// Back to the origin, no rotation, zoom 1, no limits and no tracking.
		/// </summary>
		public void ResetCamera()
		{
			_position = Vector2.Zero;
			_minPosition = Vector2.Zero;
			_maxPosition = Vector2.Zero;
			_rotation = 0f;
			_minRotation = 0f;
			_maxRotation = 0f;
			_zoom = 1f;
			TrackingBody = null;
			EnableTracking = false;
		}

		/// <summary>
		/// With tracking enabled, centres the camera on the tracking body, within the limits.
		/// </summary>
		public void Update()
		{
			if (EnableTracking && TrackingBody != null)
			{
				_position = ClampPosition(ConvertUnits.ToDisplayUnits(TrackingBody.Position));
			}
		}

		private Vector2 ClampPosition(Vector2 position)
		{
			if (_minPosition == _maxPosition)
			{
				return position;
			}
			return Vector2.Clamp(position, _minPosition, _maxPosition);
		}
	}
}
