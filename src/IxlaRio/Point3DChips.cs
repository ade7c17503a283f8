using System;
using DG.Tweening;
using UnityEngine;

namespace IxlaRio
{
    /// <summary>How a stack of chips came onto the table.</summary>
    internal enum PlayerChipsType
    {
        NONE,
        MIN_BLIND,
        BIG_BLIND,
        CHECK,
        CALL,
        RIASE,
        FOLD,
    }

    /// <summary>
    /// A stack of chips on the table (a seat's stack, its bet, or a pot): its value as 3D text and
    /// as chip meshes laid on up to three heaps, one per heap clip of the controller.
    /// </summary>
    public class Point3DChips : MonoBehaviour
    {
        private const float FLY_TIME = 0.4f;

        [SerializeField] private TextMesh m_ValueText;
        [SerializeField] private Transform[] m_Heaps;
        [SerializeField] private MeshFilter[] m_ChipItems;

        private Point3DController mController;
        private long mValue;

        internal void Init(Point3DController controller)
        {
            mController = controller;
            chipsValueToZero();
        }

        internal void setActive()
        {
            gameObject.SetActive(true);
        }

        internal void setInactive()
        {
            gameObject.SetActive(false);
        }

        /// <summary>Stops the chips' flights and puts them back on their heaps.</summary>
        internal void resetChips()
        {
            for (int i = 0; i < m_ChipItems.Length; i++)
            {
                DOTween.Kill(m_ChipItems[i].transform);
            }
            refreshValue(mValue);
        }

        internal void chipsValueToZero()
        {
            refreshValue(0);
        }

        /// <summary>Chips put on the stack; how they came (blind, call, raise …) does not change how they show.</summary>
        internal void addValue(PlayerChipsType type, long value)
        {
            refreshValue(mValue + value);
        }

        /// <summary>Shows the value: its text, and its chip meshes stacked heap by heap.</summary>
        internal void refreshValue(long value)
        {
            mValue = value;
            long[] heaps;
            Mesh[][] meshes;
            mController.splitChipHeapValue(value, out heaps, out meshes);
            int chip = 0;
            for (int h = 0; h < meshes.Length; h++)
            {
                for (int j = 0; meshes[h] != null && j < meshes[h].Length && chip < m_ChipItems.Length; j++, chip++)
                {
                    m_ChipItems[chip].mesh = meshes[h][j];
                    m_ChipItems[chip].transform.position = m_Heaps[h].position + new Vector3(0, 0.01f * j, 0);
                    m_ChipItems[chip].gameObject.SetActive(true);
                }
            }
            for (; chip < m_ChipItems.Length; chip++)
            {
                m_ChipItems[chip].gameObject.SetActive(false);
            }
            m_ValueText.text = value > 0 ? UtilityMethodCollection.ToMoneyString((double)value) : string.Empty;
        }

        internal Transform[] getChipsHeap(int count)
        {
            Transform[] heaps = new Transform[Mathf.Min(count, m_Heaps.Length)];
            Array.Copy(m_Heaps, heaps, heaps.Length);
            return heaps;
        }

        /// <summary>The stack shows value, and a chip of it flies to the target heap; onDone then follows.</summary>
        internal void showChips(long value, bool isFirst, Transform[] target, Action<bool> onDone)
        {
            refreshValue(value);
            fly(m_ChipItems[0].transform, target, onDone);
        }

        /// <summary>All the stack flies to the target heaps and the stack empties; onDone says whether there were chips.</summary>
        internal void flyToWith(bool isShowAni, Transform[] target, Action<bool> onDone)
        {
            bool hadChips = mValue > 0;
            if (!hadChips || !isShowAni)
            {
                chipsValueToZero();
                onDone(hadChips);
                return;
            }
            for (int i = 0; i < m_ChipItems.Length && m_ChipItems[i].gameObject.activeSelf; i++)
            {
                fly(m_ChipItems[i].transform, target, i == 0 ? (Action<bool>)(shown => { chipsValueToZero(); onDone(shown); }) : null);
            }
        }

        private void fly(Transform chip, Transform[] target, Action<bool> onDone)
        {
            Vector3 to = target.Length > 0 ? target[0].position : chip.position;
            chip.DOMove(to, FLY_TIME).OnComplete(() =>
            {
                if (onDone != null)
                {
                    onDone(true);
                }
            });
        }
    }
}
