// Stand-in for Photon PUN 2 and the Photon cloud (Photon.Pun, Photon.Realtime): a plain stand-in
// with one client, which is the master client, and only the members that the game's scripts
// call. Its server is this machine. PhotonView also carries the network's side, so that the
// remote branches of the scripts can run: the copy that another player's instantiate makes on this
// client, and the streams that copies of a view exchange.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Realtime;

namespace Photon.Realtime
{
    public interface IConnectionCallbacks
    {
        void OnConnectedToMaster();
    }

    public interface IMatchmakingCallbacks
    {
        void OnJoinedRoom();
    }
}

namespace Photon.Pun
{
    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    public interface IPunInstantiateMagicCallback
    {
        void OnPhotonInstantiate(PhotonMessageInfo info);
    }

    public struct PhotonMessageInfo
    {
        public PhotonView photonView;
    }

    /// <summary>Values are read back in the order they were written.</summary>
    public class PhotonStream
    {
        readonly Queue<object> values = new Queue<object>();
        public bool IsWriting { get; internal set; }
        public void SendNext(object obj) => values.Enqueue(obj);
        public object ReceiveNext() => values.Dequeue();
    }

    public class PhotonView : MonoBehaviour
    {
        /// <summary>Scene views belong to the room, and this client is its master.</summary>
        public bool IsMine { get; internal set; } = true;
        public List<Component> ObservedComponents = new List<Component>();
        public object[] InstantiationData;
        internal bool instantiated;

        internal override Component Copy()
        {
            PhotonView copy = (PhotonView)base.Copy();
            copy.ObservedComponents = new List<Component>();
            return copy;
        }

        /// <summary>Network side: the copy that another player's PhotonNetwork.Instantiate makes on this client.</summary>
        public static GameObject InstantiateRemote(string prefabName, Vector3 position, Quaternion rotation, object[] data = null) =>
            PhotonNetwork.Spawn(prefabName, position, rotation, data, false);

        /// <summary>Network side: what the observed components of this copy send.</summary>
        public PhotonStream Serialize()
        {
            PhotonStream stream = new PhotonStream { IsWriting = true };
            Observe(stream);
            stream.IsWriting = false;
            return stream;
        }

        /// <summary>Network side: another copy's stream read into this copy's observed components.</summary>
        public void Deserialize(PhotonStream stream) => Observe(stream);

        void Observe(PhotonStream stream)
        {
            foreach (IPunObservable observed in ObservedComponents.OfType<IPunObservable>())
                observed.OnPhotonSerializeView(stream, new PhotonMessageInfo { photonView = this });
        }
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviourPun, IConnectionCallbacks, IMatchmakingCallbacks
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
    }

    public static class PhotonNetwork
    {
        public static string NickName = "";
        public static string CloudRegion { get; private set; }
        public static bool InRoom { get; private set; }

        /// <summary>Connects on the next frame to the stand-in's server on this machine.</summary>
        public static bool ConnectUsingSettings()
        {
            Engine.NextFrame(() =>
            {
                CloudRegion = "localhost";
                foreach (IConnectionCallbacks callbacks in Callbacks<IConnectionCallbacks>()) callbacks.OnConnectedToMaster();
            });
            return true;
        }

        /// <summary>There is no other player's room to find, so a new one is made and joined on the next frame.</summary>
        public static bool JoinRandomOrCreateRoom()
        {
            Engine.NextFrame(() =>
            {
                InRoom = true;
                foreach (IMatchmakingCallbacks callbacks in Callbacks<IMatchmakingCallbacks>()) callbacks.OnJoinedRoom();
            });
            return true;
        }

        public static bool LeaveRoom()
        {
            InRoom = false;
            return true;
        }

        public static void LoadLevel(int levelNumber) => SceneManager.LoadScene(levelNumber);

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null) =>
            Spawn(prefabName, position, rotation, data, true);

        public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null) =>
            Spawn(prefabName, position, rotation, data, true);

        /// <summary>Only objects that PhotonNetwork instantiated, and that this client owns, can be network-destroyed.</summary>
        public static void Destroy(GameObject targetGo)
        {
            PhotonView view = targetGo.GetComponent<PhotonView>();
            if (view == null || !view.instantiated || !view.IsMine)
            {
                Debug.LogError("Failed to network-remove " + targetGo.name + (view != null && view.instantiated ? ": another client owns it." : ": PhotonNetwork did not instantiate it."));
                return;
            }
            Object.Destroy(targetGo);
        }

        /// <summary>The prefab is cloned with its view set, woken, then told of its instantiation, all before this returns.</summary>
        internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, object[] data, bool mine)
        {
            GameObject prefab = Resources.Load(prefabName);
            if (!InRoom || prefab == null)
            {
                Debug.LogError("Can not instantiate " + prefabName + (InRoom ? ": no such prefab in Resources." : ": the client is not in a room."));
                return null;
            }
            GameObject copy = prefab.Clone(position, rotation);
            PhotonView view = copy.GetComponent<PhotonView>();
            view.IsMine = mine;
            view.InstantiationData = data;
            view.instantiated = true;
            Engine.Wake(copy);
            foreach (IPunInstantiateMagicCallback callback in copy.components.OfType<IPunInstantiateMagicCallback>().ToList())
                callback.OnPhotonInstantiate(new PhotonMessageInfo { photonView = view });
            return copy;
        }

        static List<T> Callbacks<T>() => Engine.scene.SelectMany(g => g.components).OfType<T>().ToList();

        internal static void Reset()
        {
            CloudRegion = null;
            InRoom = false;
            NickName = "";
        }
    }
}
