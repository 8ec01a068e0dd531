using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Base of every builder. Create makes a GameObject under the given parent (else under the main
	/// camera), runs BuilderSetting (the subclass's components), then AddSetting, applies the
	/// position, creates the children, adds the controllers for the per-frame callbacks and calls
	/// the constructor's callback and then Create's callback.
	/// </summary>
	public abstract class AbstractVFGameObjectBuilder : IVFGameObjectBuilder
	{
		private readonly Action<GameObject> Callback;

		protected AbstractVFGameObjectBuilder(Action<GameObject> callback = null)
		{
			Callback = callback;
			Name = GetType().Name;
			LocalPosition = new VFPosition(0, 0, 0);
			LocalEulerAngles = Vector3.zero;
			Children = new List<IVFGameObjectBuilder>();
		}

		public string Name { get; set; }
		public int Depth { get; set; }

		/// <summary>
		/// Sets Name to the enum's name and Depth to its value.
		/// </summary>
		public Enum NameAndDepth
		{
			get { return _NameAndDepth; }
			set
			{
				_NameAndDepth = value;
				Name = value.ToString();
				Depth = Convert.ToInt32(value);
			}
		}
		private Enum _NameAndDepth;

		/// <summary>The object this builder was last created under.</summary>
		public GameObject Parent { get; private set; }

		/// <summary>Position relative to the parent.</summary>
		public VFPosition LocalPosition { get; set; }
		/// <summary>Position on the screen; wins over LocalPosition when set.</summary>
		public VFPosition Position { get; set; }
		public Vector3 LocalScale
		{
			get { return _LocalScale ?? DefaultLocalScale; }
			set { _LocalScale = value; }
		}
		private Vector3? _LocalScale;

		protected virtual Vector3 DefaultLocalScale
		{
			get { return Vector3.one; }
		}
		public Vector3 LocalEulerAngles { get; set; }
		public IVFResourceAnimation Animation { get; set; }
		public List<IVFGameObjectBuilder> Children { get; private set; }

		/// <summary>The subclass's own setup, run first on the new object.</summary>
		protected Action<GameObject> BuilderSetting { get; set; }
		/// <summary>The caller's setup, run after the subclass's.</summary>
		public Action<GameObject> AddSetting { get; set; }

		public Action Update { get; set; }
		public Func<VFPosition> UpdatePosition { get; set; }
		/// <summary>Euler angles added each frame.</summary>
		public Func<Vector3> UpdateRotation { get; set; }
		public Func<Vector3> UpdateScale { get; set; }
		/// <summary>Checked each frame; true destroys the object and then runs AfterDestroy.</summary>
		public Func<bool> IsDestroy { get; set; }
		public Action AfterDestroy { get; set; }
		public Action OnAnimationEnd { get; set; }

		public void Create(Action<GameObject> callback = null)
		{
			Create(null, callback);
		}

		public void Create(GameObject parent, Action<GameObject> callback = null)
		{
			if (parent == null && VFSceneManager.MainCamera != null) {
				parent = VFSceneManager.MainCamera.gameObject;
			}
			Parent = parent;

			var gameObject = CreateGameObject();
			gameObject.name = Name;
			if (parent != null) {
				gameObject.transform.parent = parent.transform;
			}
			if (this is IVFPanelBuilder && gameObject.GetComponent<UIPanel>() == null) {
				gameObject.AddComponent<UIPanel>().depth = Depth;
			}
			gameObject.transform.localScale = LocalScale;
			gameObject.transform.localEulerAngles = LocalEulerAngles;

			if (BuilderSetting != null) {
				BuilderSetting(gameObject);
			}
			if (AddSetting != null) {
				AddSetting(gameObject);
			}
			ApplyPosition(gameObject);
			AddChildren(gameObject);
			AddAnimation(gameObject);
			AddControllers(gameObject);

			if (Callback != null) {
				Callback(gameObject);
			}
			if (callback != null) {
				callback(gameObject);
			}
		}

		/// <summary>
		/// The new, empty object; a prefab builder gives its prefab's copy.
		/// </summary>
		protected virtual GameObject CreateGameObject()
		{
			return new GameObject(Name);
		}

		/// <summary>
		/// Width and height that a VFPosition of a position type is placed by.
		/// </summary>
		protected virtual Vector2 Size
		{
			get { return Vector2.zero; }
		}

		private void ApplyPosition(GameObject gameObject)
		{
			if (LocalPosition != null) {
				LocalPosition.CalcPosition(Size.y, Size.x);
				gameObject.transform.localPosition = LocalPosition.Position;
			}
			if (Position != null) {
				Position.CalcPosition(Size.y, Size.x);
				gameObject.transform.position = Position.Position;
			}
		}

		protected virtual void AddChildren(GameObject gameObject)
		{
			foreach (var child in Children) {
				if (child != null) {
					child.Create(gameObject);
				}
			}
		}

		private void AddAnimation(GameObject gameObject)
		{
			if (Animation == null && OnAnimationEnd == null) {
				return;
			}
			gameObject.AddComponent<VFAnimationController>().OnAnimationEnd = OnAnimationEnd;
			if (Animation != null) {
				VFBuildHelper.AddAnimation(gameObject, Animation);
			}
		}

		/// <summary>
		/// Adds what the per-frame callbacks need; subclasses add theirs to the update controller.
		/// </summary>
		protected virtual void AddControllers(GameObject gameObject)
		{
			Action update = null;
			if (Update != null) {
				update += () => Update();
			}
			if (UpdatePosition != null) {
				update += () => {
					var position = UpdatePosition();
					if (position != null) {
						gameObject.transform.localPosition = position.Position;
					}
				};
			}
			if (UpdateRotation != null) {
				update += () => gameObject.transform.localEulerAngles += UpdateRotation();
			}
			if (UpdateScale != null) {
				update += () => gameObject.transform.localScale = UpdateScale();
			}
			update += UpdateAction(gameObject);
			if (update != null) {
				gameObject.AddComponent<VFUpdateController>().OnUpdate = update;
			}

			if (IsDestroy != null) {
				var destroyController = gameObject.AddComponent<VFDestroyController>();
				destroyController.IsDestroy = () => IsDestroy();
				destroyController.AfterDestroy = () => {
					if (AfterDestroy != null) {
						AfterDestroy();
					}
				};
			}
		}

		/// <summary>
		/// The subclass's per-frame work, or null.
		/// </summary>
		protected virtual Action UpdateAction(GameObject gameObject)
		{
			return null;
		}
	}
}
