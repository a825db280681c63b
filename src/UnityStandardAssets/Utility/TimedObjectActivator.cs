using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }

        [Serializable]
        public class Entry
        {
            public GameObject target; // the game object to target
            public Action action; // the action to perform on the target
            public float delay; // the delay after the awake function before the action is performed
        }

        [Serializable]
        public class Entries
        {
            public Entry[] entries; // The entries that define the behavior of this object.
        }

        public Entries entries = new Entries(); // The class that stores the entries.


        /// <summary>
        /// Every entry is scheduled once, here, from the same moment, so delays are not added
        /// together.
        /// </summary>
        private void Awake()
        {
            // loop through all the entries in the array
            foreach (Entry entry in entries.entries)
            {
                // depending on the action to be taken, 
                // start the appropriate coroutine and pass it the entry
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    // Destroy takes the delay itself, so no coroutine is needed.
                    case Action.Destroy:
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        /// <summary>
        /// WaitForSeconds counts scaled time, so a zero timeScale holds back every pending action.
        /// </summary>
        private IEnumerator Activate(Entry entry)
        {
            // wait for the specified delay
            yield return new WaitForSeconds(entry.delay);
            // then activate the object
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            // wait for the specified delay
            yield return new WaitForSeconds(entry.delay);
            // then deactivate the object
            entry.target.SetActive(false);
        }
        
        /// <summary>
        /// Loads the first scene in the loaded list by name. With a single loaded scene, this
        /// restarts the current one.
        /// </summary>
        private IEnumerator ReloadLevel(Entry entry)
        {
            // wait for the specified delay
            yield return new WaitForSeconds(entry.delay);
            // then reload the currently loaded level
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
