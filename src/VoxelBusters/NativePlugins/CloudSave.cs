/*
 * Wraps the native cloud key-value store. Init starts it, the typed Get and Set methods pass
 * straight through by key, and Sync asks the store to synchronise. Config and LoadingShip each
 * call Init on their own CloudSave before use. While enabled, the component is also subscribed to
 * the store's initialise, synchronise and external-change events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class CloudSave : MonoBehaviour
    {

        private bool _IsLogin;

        void Start()
        {

        }

        void Update()
        {

        }

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable means the static events hold these
            // handlers only while the component is enabled.
            CloudServices.KeyValueStoreDidInitialiseEvent           += OnKeyValueStoreInitialised;
            CloudServices.KeyValueStoreDidSynchroniseEvent          += OnKeyValueStoreDidSynchronise;
            CloudServices.KeyValueStoreDidChangeExternallyEvent     += OnKeyValueStoreChanged;
        }

        void OnKeyValueStoreInitialised(bool _success)
        {
        }

        void OnKeyValueStoreChanged(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys)
        {
        }

        void OnKeyValueStoreDidSynchronise(bool _success)
        {
        }

        void OnDisable()
        {
            CloudServices.KeyValueStoreDidSynchroniseEvent          -= OnKeyValueStoreDidSynchronise;
            CloudServices.KeyValueStoreDidChangeExternallyEvent     -= OnKeyValueStoreChanged;
            CloudServices.KeyValueStoreDidInitialiseEvent           -= OnKeyValueStoreInitialised;
        }

        public void Init()
        {
            // Config.Start and LoadingShip.Awake call this before any read.
            NPBinding.CloudServices.Initialise();
        }

        public string GetString(string varName)
        {
            // Config treats a null or empty result as a key that was never saved.
            return NPBinding.CloudServices.GetString(varName);
        }
      
        public double GetDouble(string varName)
        {
            return NPBinding.CloudServices.GetDouble(varName);
        }

        public bool GetBool(string varName)
        {
            return NPBinding.CloudServices.GetBool(varName);
        }

        public System.Collections.IDictionary GetDictionary(string varName)
        {
            return NPBinding.CloudServices.GetDictionary(varName);
        }

        public System.Collections.IList GetList(string varName)
        {
            // Config treats a null result as no ships stored and writes a default list.
            return NPBinding.CloudServices.GetList(varName);
        }
      
        public void SetString(string varName, string value)
        {
            // Config calls the setters right after each change to a saved value.
            NPBinding.CloudServices.SetString(varName, value);
        }

        public void SetDouble(string varName,double value)
        {
            NPBinding.CloudServices.SetDouble(varName, value);
        }

        public void SetBool(string varName, bool value)
        {
            NPBinding.CloudServices.SetBool(varName, value);
        }

        public void SetDictionary(string varName, System.Collections.IDictionary value)
        {
            NPBinding.CloudServices.SetDictionary(varName, value);
        }

        public void SetList(string varName, System.Collections.IList value)
        {
            NPBinding.CloudServices.SetList(varName, value);
        }

        public void Sync()
        {
            // Config's own Sync method only reads values and does not call this.
            NPBinding.CloudServices.Synchronise();
        }
    }
}
