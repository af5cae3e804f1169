using UnityEngine;

namespace SouthernPoker
{
    /// <summary>
    /// The card on screen. What it shows (face, selection, tint, depth) is kept here; a tap is
    /// NGUI's OnClick and reaches the card only while its button is enabled.
    /// </summary>
    public class OfflineCard : OfflineBaseCard
    {
        private bool faceUp;
        private bool selected;
        private bool buttonEnabled;
        private Color tint = Color.white;
        private int depth;

        public bool isFaceUp()
        {
            return faceUp;
        }

        public bool isButtonEnabled()
        {
            return buttonEnabled;
        }

        public Color getTint()
        {
            return tint;
        }

        public int getDepth()
        {
            return depth;
        }

        public void colorTint(Color color)
        {
            tint = color;
        }

        public void enableButon(bool enable)
        {
            buttonEnabled = enable;
        }

        public void showCard(bool show)
        {
            faceUp = show;
        }

        public void goToPot(AudioClip clip)
        {
            NGUITools.PlaySound(clip);
            gameObject.SetActive(true);
            showCard(true);
        }

        public void setZ(float z)
        {
            transform.localPosition.z = z;
        }

        public void setDepth(int depth)
        {
            this.depth = depth;
        }

        public void setSelected(bool selected)
        {
            this.selected = selected;
        }

        public bool isSelected()
        {
            return selected;
        }

        public void selectCard()
        {
            setSelected(true);
        }

        void OnClick()
        {
            if (!buttonEnabled)
            {
                return;
            }
            if (!selected)
            {
                selectCard();
                OfflineTable.getInstance().addCardToPlay(this);
            }
            else
            {
                setSelected(false);
                OfflineTable.getInstance().removeCardToPlay(this);
            }
        }
    }
}
