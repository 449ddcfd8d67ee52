using UnityEngine;

/// <summary>
/// This interface is used to define a pool to handle (de)allocation of networked objects that are instantiated/destroyed.
/// </summary>
/// <remarks>
/// Pools that implement this interface can replace how networked GameObjects are instantiated and destroyed.
/// 
/// For example: For better performance, networked GameObjects could be pooled using this interface
/// and pooled game objects would only be enabled when needed.
/// </remarks>
public interface IPunPrefabPool
{
    /// <summary>
    /// Called to instantiate a prefab at the given position and rotation.
    /// </summary>
    /// <param name="prefabId">The prefab to use to identify the GameObject</param>
    /// <param name="position">The world position the GameObject should be created with.</param>
    /// <param name="rotation">The world rotation the GameObject should be created with.</param>
    /// <returns>Returns the instantiated GameObject.</returns>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
    
    /// <summary>
    /// Called to destroy (or just disable) the GameObject.
    /// </summary>
    /// <param name="gameObject">The GameObject to destroy.</param>
    void Destroy(GameObject gameObject);
}
