/// <summary>
/// 對象池的擴展
/// </summary>
using UnityEngine;

/// <summary>
/// Thin extension wrappers, so a pooled prefab component can be created, spawned and recycled with
/// dot syntax. All work is passed to ObjectPool.
/// </summary>
public static class ObjectPoolExtensions
{
    /// <summary>
    /// 為指定元素建立對象池
    /// </summary>
    /// <typeparam name="T">物件類型</typeparam>
    /// <param name="prefab">元素</param>
    public static void CreatePool<T>(this T prefab) where T : Component
    {
        ObjectPool.CreatePool<T>(prefab);
    }

    /// <summary>
    /// 從緩存池中 Spawn(生成) 指定物件（一個源物件或預設元素）
    /// </summary>
    /// <typeparam name="T">物件類型</typeparam>
    /// <param name="prefab">指定元素</param>
    /// <param name="position">Spawn (生成) 的位置</param>
    /// <param name="rotation">Spawn (生成) 的角度</param>
    /// <returns></returns>
    public static T Spawn<T>(this T prefab,Vector3 position,Quaternion rotation) where T :Component
    {
        return ObjectPool.Spawn(prefab, position, rotation);
    }

    /// <summary>
    /// 從緩存池中 Spawn(生成) 指定物件（一個源物件或預設元素），使用者不選擇角度
    /// </summary>
    /// <typeparam name="T">物件類型</typeparam>
    /// <param name="prefab">指定元素</param>
    /// <param name="position">Spawn (生成) 的位置</param>
    /// <returns></returns>
    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        // Spawns with the identity rotation.
        return ObjectPool.Spawn(prefab, position, Quaternion.identity);
    }

    /// <summary>
    /// 從緩存池中 Spawn(生成) 指定物件（一個源物件或預設元素），不選擇位置和角度
    /// </summary>
    /// <typeparam name="T">物件類型</typeparam>
    /// <param name="prefab">指定元素</param>
    /// <returns></returns>
    public static T Spawn<T>(this T prefab) where T : Component
    {
        // Spawns at the world origin with the identity rotation.
        return ObjectPool.Spawn(prefab, Vector3.zero, Quaternion.identity);
    }


    /// <summary>
    /// Recycle (回收) 一個實例物件
    /// </summary>
    /// <typeparam name="T">物件類型</typeparam>
    /// <param name="obj">實例物件元素對象</param>
    /// <returns></returns>
    public static void Recycle<T>(this T obj) where T : Component
    {
        ObjectPool.Recycle<T>(obj);
    }


    /// <summary>
    /// 獲取對象池中当前物件的數量
    /// </summary>
    /// <typeparam name="T">物件類型</typeparam>
    /// <param name="prefab">建立緩存池時的源物件</param>
    /// <returns></returns>
    public static int Count<T>(T prefab) where T :Component
    {
        // This method has no "this" on its parameter, so it is not an extension method and must be
        // called as ObjectPoolExtensions.Count(prefab).
        return ObjectPool.Count(prefab);
    }
}
