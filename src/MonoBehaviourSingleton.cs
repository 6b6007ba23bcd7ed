/*
 * Gives each MonoBehaviour type one shared instance: Instance finds one in the scene or, failing
 * that, creates a GameObject named after the type. Awake claims the slot if it is empty and
 * destroys the GameObject of any later copy; OnDestroy frees the slot only for the holder.
 */
using UnityEngine;

public abstract class MonoBehaviourSingleton<T> : MonoBehaviour where T: MonoBehaviour
{
    static T instance;
    public static T Instance {
        get {
            if(!instance){
                instance = FindObjectOfType<T>();
            }
            if(!instance){
                var type = typeof(T);
                instance = new GameObject(type.Name).AddComponent<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake() {
        if(instance == null)
            instance = GetComponent<T>();

        DestroyDuplicates();
    }

    void OnDestroy(){
        var win = GetComponent<T>();
        if(win != null && instance == win)
            instance = null;
    }

    void DestroyDuplicates() {
        var win = GetComponent<T>();
        if(win != null && instance != win) {
			Destroy(gameObject);
		}
     }
}
