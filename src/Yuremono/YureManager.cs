/*
 * Drives every YureBone on this object and its descendants. Awake gathers them once, depth first,
 * with each parent before its children. LateUpdate calls UpdateSpring on each in that order every
 * frame, after animation has posed the bones.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Yuremono
{
    public class YureManager : MonoBehaviour
    {
        /// <summary>
        /// 管理する要素を格納したリスト
        /// </summary>
        private List<YureBone> springBones = new List<YureBone>();

        void Awake()
        {
			//全ての子要素のＹｕｒｅＢｏｎｅコンポーネントを取得する
            SettingSpringSub(this.gameObject.transform);
        }

        // Update is called once per frame
        void LateUpdate()
        {
			//取得した要素に対して、順にＵｐｄａｔｅＳｐｒｉｎｇ処理を実行する
            for (int index = 0; index < springBones.Count; index++)
            {
				springBones[index].UpdateSpring();
            }
        }

        /// <summary>
        /// 引数で与えられたTransformの中からYureBoneを取得し、springBonesに登録する
        /// </summary>
        /// <param name="trm">チェックするＴｒａｎｓｆｏｒｍ</param>
        private void SettingSpringSub(Transform trm)
        {
			// GetComponents returns every YureBone on this transform, so several on one object are
			// all registered.
			YureBone[] com = trm.GetComponents<YureBone>();
			for (int i = 0; i < com.Length; i++) {
                springBones.Add( com[i] );
			}

			// Recursing into each child before the next sibling keeps a parent bone ahead of its
			// descendants, so a child's update sees its parent's new rotation.
			for (int i = 0; i < trm.childCount; i++) {
                SettingSpringSub( trm.GetChild(i) );
			}
        }

    }
}
