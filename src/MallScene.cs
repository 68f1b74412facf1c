using UnityEngine;

/// <summary>
/// Scene holding only a spawn transform for the mall scene.
/// </summary>
public class MallScene : Scene {

		public Transform birthPos;
}
