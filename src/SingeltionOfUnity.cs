using UnityEngine;

//Makesure your class inherit from SingeltonBase, or you could do the same i.e implement the standard singleton pattern by yourself...
public class SingeltoBaseDestroy<T> : MonoBehaviour where T : Component
{
	/// <summary>
	/// The instance
	/// </summary>
    private static T _instance;

	/// <summary>
	/// Helps to access the instance object
	/// </summary>
    public static T Instance
    {
        get
        {
            //if _instance is not initialized, find the object of the type
			if (_instance == null)
            {
				//Find the GameObject taht holds the type
                _instance = FindObjectOfType(typeof(T)) as T;
                // FindObjectOfType sees only active objects in loaded scenes, so a hidden object
                // is created when none is found.
                if (_instance == null)
				{
					//If not found in the Scene, instantiate it
					GameObject singletionObject = new GameObject();
					// HideAndDontSave keeps the created object out of the hierarchy and out of the
					// scene file, and it survives scene loads.
					singletionObject.hideFlags = HideFlags.HideAndDontSave;
                    _instance = singletionObject.AddComponent(typeof(T)) as T;
				}
            }
            //return the singleton instance of this class
            return _instance;
        }
    }

	/// <summary>
	/// initialize the instance of the singleton object when the scene is loaded (tells the instance of an singleton object has been created or not)
	/// </summary>
    public virtual void Awake()
    {
				//If this is the only instance created, assign this object
        if (_instance == null)
        {
            // This variant does not call DontDestroyOnLoad, so a scene instance is lost when its
            // scene unloads.
            _instance = this as T;
        }
        else if (_instance != this)
        {
			//Or else destroy it..
			Destroy(gameObject);
        }
    }
}

/// <summary>
/// Singelton base.. this will allow the game manager to create a single instance of the class
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingeltonBase<T> : MonoBehaviour where T : Component
{

	/// <summary>
	/// The instance
	/// </summary>
    private static T _instance;

	/// <summary>
	/// Helps to access the instance object
	/// </summary>
    public static T Instance
    {
        get
        {
            //if _instance is not initialized, find the object of the type
			if (_instance == null)
            {
				//Find the GameObject taht holds the type
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
				{
					//If not found in the Scene, instantiate it
					GameObject singletionObject = new GameObject();
					singletionObject.hideFlags = HideFlags.HideAndDontSave;
                    _instance = singletionObject.AddComponent(typeof(T)) as T;
				}
            }
            //return the singleton instance of this class
            return _instance;
        }
    }

	/// <summary>
	/// initialize the instance of the singleton object when the scene is loaded.
	/// </summary>
    public virtual void Awake()
    {
    	// Called before the duplicate check, so even a copy that is about to be destroyed is first
    	// moved to the persistent scene.
    	DontDestroyOnLoad(gameObject);

				//If this is the only instance created, assign this object
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
			//Or else destroy it..
			Destroy(gameObject);
        }
		
    }
}
