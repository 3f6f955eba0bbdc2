/*
 * Simulates one swaying bone as a point-mass tip at the child's position using Verlet integration,
 * then turns the bone so its boneAxis points at that tip. Awake stores the rest local rotation and
 * looks up the nearest YureManager. Start measures the fixed length to child, which must be
 * assigned. YureManager calls UpdateSpring once per frame.
 */
using UnityEngine;

namespace Yuremono
{
    public class YureBone : MonoBehaviour
    {
        /// <summary>
        /// わっかがもとの角度に戻ろうとする力
        /// </summary>
        [Tooltip("ボーンが元の方向に伸びようとする力")]
        public float stiffnessForce = 0.01f;

        /// <summary>
        /// わっかの動きに対する減衰
        /// </summary>
        [Tooltip("揺れの減衰力")]
        public float dragForce = 0.4f;

        /// <summary>
        /// わっかを動かす力（重さ）
        /// ローカル空間ベース
        /// </summary>
        [Tooltip("常にボーンに掛かる力（重力など）")]
        public Vector3 springForce = new Vector3(0.0f, -0.0001f, 0.0f);
        public Vector3 boneAxis = new Vector3(-1.0f, 0.0f, 0.0f);

        [Tooltip("次のボーン")]
        public Transform child = null;

        private float springLength;

        /// <summary>
        /// 現在の角度
        /// </summary>
        private Quaternion localRotation;

        /// <summary>
        /// わっかの先端位置（現在）
        /// </summary>
        private Vector3 currTipPos;

        /// <summary>
        /// わっかの先端位置（前）
        /// </summary>
        private Vector3 prevTipPos;

        private YureManager manager = null;

        // Use this for initialization
        void Awake()
        {
            //初期化処理
			localRotation = this.transform.localRotation;

			//ＹｕｒｅＭａｎａｇｅｒ４０４エラーの処理
			Transform parent = this.transform;
			// Walks up the parent chain starting at this transform itself; if no ancestor has a
			// YureManager, it logs an error and leaves manager null.
			while (true) {
				YureManager nManager = parent.GetComponent<YureManager>();
				if (nManager == null) {
					parent = parent.parent;
					if (parent == null) {
						Debug.LogError (this.gameObject.name + " : YureManagerが見つかりません。");
						break;
					}
				} else {
					manager = nManager;
					break;
				}
			}
        }

        void Start()
        {
            //初期化処理
            springLength = Vector3.Distance(this.transform.position, child.position);
            // Both tip positions start at the child, so the first update begins with zero
            // velocity.
            currTipPos = child.position;
            prevTipPos = child.position;
        }

		/// <summary>
		/// Each call resets the bone to its rest local rotation, so the pull (world boneAxis times
		/// stiffnessForce) points along the rest direction under the parent's current pose. The
		/// drag term uses prevPos - currTipPos, the negative of last step's motion. Verlet then
		/// gives next = 2*curr - prev + force. With curr 1.0, prev 0.9 and only drag 0.4, force is
		/// -0.04 and next is 1.06 instead of 1.1.
		/// </summary>
		public void UpdateSpring()
		{
            //先端の座標を退避する
            Vector3 prevPos = prevTipPos;

            //現在の値を一つ前の値退避する
            prevTipPos = currTipPos;

            //継ぎ目の角度 ローカルXを直下の子要素に向けるという制約を与える。
            this.transform.localRotation = localRotation;

            //親のフレームに対し、このボーンが変動するのを加味して、
            //わっかを動かす新たな力を生成する
            Vector3 force = this.transform.rotation * boneAxis * this.stiffnessForce;

            //わっかがもとの位置に戻ろうとする力(復元力)
            //わっかに対してかかる重力（local）
            //揺れの減衰力
            force += (prevPos - currTipPos) * dragForce;
            // springForce is added straight to the world-space step, so it acts along world axes
            // whatever the bone's orientation.
            force += springForce;

            //verletで積分
            currTipPos = 2.0f * currTipPos - prevPos + force;

            //距離に関する拘束
            ResizeBone();
            
            //回転を決める
			Vector3 dir = this.transform.TransformDirection(boneAxis);
            // FromToRotation turns the current world direction of boneAxis onto the direction of
            // the constrained tip; premultiplying applies that turn in world space on top of the
            // rest rotation.
            this.transform.rotation = Quaternion.FromToRotation(dir, currTipPos - this.transform.position) * this.transform.rotation;
		}

        /// <summary>
        /// わっかがもともとの配置長より伸びていたら短くする
        /// </summary>
        void ResizeBone()
        {
            Vector3 dd = (currTipPos - this.transform.position);
            // Scales the offset to exactly springLength, so the tip is pulled in or pushed out
            // onto a sphere around the bone. For example, with springLength 2 and an offset of
            // length 4, the factor is 0.5.
            currTipPos = dd * (springLength / dd.magnitude) + this.transform.position;
        }

    }
}
