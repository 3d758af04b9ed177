/*
 * Steps a renderer's texture through a grid of cells, or slides it by a fixed vector, each time
 * Click or RemoteClick is received. It can also play the attached AudioSource and forward a
 * message. Cell mode treats nowdisplayed as a row-major cell index, which ScaleTexture or
 * ScaleTextureShared turn into a UV scale and offset. Slide mode counts steps in nowslided and
 * rewinds the offset once slideLimit is reached. sharedMaterial chooses between changing the
 * material shared by all its users and changing this renderer's own instance.
 */
using System.Runtime.CompilerServices;

using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine.UI;

[Serializable]
public class OffsetOnClick : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Grid height and width in cells; their product is gridLength, the number of cells stepped
    /// through.
    /// </summary>
    public int URows;

    public int VColumns;

    /// <summary>
    /// When set, the cell size comes from cellSizeX/Y instead of from the row and column counts,
    /// and the counts are recomputed from those sizes.
    /// </summary>
    public bool scaleBySizeInstead;

    [UnityEngine.RangeAttribute(0.001f, 1)]
    public float cellSizeX;

    [UnityEngine.RangeAttribute(0.001f, 1)]
    public float cellSizeY;

    /// <summary>
    /// When false, the scale methods reset cOffsetX/Y to zero each time they run, overwriting the
    /// inspector values.
    /// </summary>
    public bool constantOffset;

    [UnityEngine.RangeAttribute(0, 1)]
    public float cOffsetX;

    [UnityEngine.RangeAttribute(0, 1)]
    public float cOffsetY;

    /// <summary>
    /// UV offset applied per slide step. With relative set it is added to the current offset;
    /// otherwise the offset is set to steps times this vector.
    /// </summary>
    public UnityEngine.Vector2 fixedSlide;

    public int slideLimit;

    public bool relative;

    public int step;

    public int nowdisplayed;

    public bool stretch;

    public bool offsetOnClick;

    public bool slideOnClick;

    public bool soundOnClick;

    public bool animOnClick;

    /// <summary>
    /// RecoverAnim counts recovering up from zero to this many seconds.
    /// </summary>
    public float recoverTime;

    /// <summary>
    /// Flips the sign of the whole computed offset, constant part included.
    /// </summary>
    public bool negativeOffset;

    public bool sharedMaterial;

    public UnityEngine.Renderer rendC;

    public string messageOnClick;

    public UnityEngine.Transform messageReceiver;

    public float messageFloat;

    private int gridLength;

    private float tileX;

    private float tileY;

    private float scaleX;

    private float scaleY;

    private UnityEngine.AudioSource source;

    /// <summary>
    /// Awake sets this to recoverTime + 0.1, which already meets the end condition of RecoverAnim's
    /// loop.
    /// </summary>
    private float recovering;

    private int nowslided;

    public OffsetOnClick()
    {
        this.URows = 2;
        this.VColumns = 2;
        this.cellSizeX = 1;
        this.cellSizeY = 1;
        this.fixedSlide = UnityEngine.Vector2.zero;
        this.slideLimit = 4;
        this.relative = true;
        this.step = 1;
        this.stretch = true;
        this.offsetOnClick = true;
        this.soundOnClick = true;
        this.recoverTime = 0.5f;
        this.sharedMaterial = true;
        this.gridLength = 1;
        this.tileX = 1;
        this.tileY = 1;
        this.scaleX = 1;
        this.scaleY = 1;
        this.recovering = 100;
    }

    public virtual void OnValidate()
    {
        this.rendC = this.GetComponent<UnityEngine.Renderer>();
        // If both modes are ticked, offsetOnClick wins: slideOnClick is cleared first, so the
        // second check no longer sees it set.
        if (this.offsetOnClick)
        {
            this.slideOnClick = false;
        }

        if (this.slideOnClick)
        {
            this.offsetOnClick = false;
        }

        // gridLength is computed from these fixed 66 values just below. If sharedMaterial is set,
        // ScaleTextureShared then replaces the counts with ones derived from the cell sizes.
        if (this.scaleBySizeInstead)
        {
            this.URows = 66;
            this.VColumns = 66;
        }

        this.gridLength = (this.URows * this.VColumns);
        if (this.step < 1)
        {
            this.step = 1;
        }

        if (this.nowdisplayed < 0)
        {
            this.nowdisplayed = 0;
        }

        // Previews only on the shared material, since reading .material at edit time would create
        // a per-renderer copy.
        if (this.sharedMaterial)
        {
            ScaleTextureShared(this.nowdisplayed);
        }
    }

    /// <summary>
    /// At runtime, scaleBySizeInstead uses a fixed gridLength of 666 instead of the product of the
    /// counts.
    /// </summary>
    public virtual void Awake()
    {
        this.rendC = this.GetComponent<UnityEngine.Renderer>();
        this.source = this.GetComponent<UnityEngine.AudioSource>();
        this.recovering = (this.recoverTime + 0.1f);
        if (!this.scaleBySizeInstead)
        {
            this.gridLength = (this.URows * this.VColumns);
        }

        else
        {
            this.gridLength = 666;
        }
    }

    public virtual void Start()
    {
        return;
    }

    public virtual void Activate()
    {
        return;
    }

    public virtual void Deactivate()
    {
        return;
    }

    /// <summary>
    /// Advances one step in each enabled mode, then sends messageOnClick to messageReceiver.
    /// RemoteClick does the same without the message.
    /// </summary>
    public virtual void Click()
    {
        if (this.offsetOnClick)
        {
            // Wraps to cell 0 instead of carrying the remainder. With a 2x2 grid (gridLength 4)
            // and step 1, clicks go 0, 1, 2, 3, 0; with step 3 they go 0, 3, 0.
            if ((this.nowdisplayed + this.step) > (this.gridLength - 1))
            {
                this.nowdisplayed = 0;
            }

            else
            {
                this.nowdisplayed = (this.nowdisplayed + this.step);
            }

            if (this.sharedMaterial)
            {
                ScaleTextureShared(this.nowdisplayed);
            }

            else
            {
                ScaleTexture(this.nowdisplayed);
            }
        }

        if (this.soundOnClick)
        {
            // soundOnClick needs an AudioSource on this object, because source is taken from
            // GetComponent in Awake.
            this.source.Play();
        }

        if (this.slideOnClick)
        {
            // With slideLimit 4 and step 1, three clicks slide by +1 each and the fourth slides by
            // -3, which returns a relative offset to where it started.
            if ((this.nowslided + this.step) > (this.slideLimit - 1))
            {
                this.nowslided = 0;
                SlideTexture(((this.slideLimit - 1) * -this.step));
            }

            else
            {
                this.nowslided = (this.nowslided + this.step);
                SlideTexture(this.step);
            }
        }

        // Held as UnityEngine.Object so the null test uses Unity's overloaded comparison, which
        // also treats destroyed objects as null.
        UnityEngine.Object receiver = this.messageReceiver;
        if ((receiver != null) && this.messageOnClick != null)
        {
            // A messageFloat of exactly zero sends the message with no argument.
            // DontRequireReceiver means a missing method is ignored without an error.
            if (this.messageFloat != 0)
            {
                this.messageReceiver.SendMessage(this.messageOnClick, this.messageFloat, UnityEngine.SendMessageOptions.DontRequireReceiver);
            }

            else
            {
                this.messageReceiver.SendMessage(this.messageOnClick, UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void RemoteClick()
    {
        if (this.offsetOnClick)
        {
            if ((this.nowdisplayed + this.step) > (this.gridLength - 1))
            {
                this.nowdisplayed = 0;
            }

            else
            {
                this.nowdisplayed = (this.nowdisplayed + this.step);
            }

            if (this.sharedMaterial)
            {
                ScaleTextureShared(this.nowdisplayed);
            }

            else
            {
                ScaleTexture(this.nowdisplayed);
            }
        }

        if (this.soundOnClick)
        {
            this.source.Play();
        }

        if (this.slideOnClick)
        {
            if ((this.nowslided + this.step) > (this.slideLimit - 1))
            {
                this.nowslided = 0;
                SlideTexture(((this.slideLimit - 1) * -this.step));
            }

            else
            {
                this.nowslided = (this.nowslided + this.step);
                SlideTexture(this.step);
            }
        }
    }

    /// <summary>
    /// Replies to caller with the current cell index through a NowDisplayedCellIs message.
    /// </summary>
    public virtual void ReturnNowDisplayed(UnityEngine.Transform caller)
    {
        caller.SendMessage("NowDisplayedCellIs", this.nowdisplayed);
    }

    /// <summary>
    /// In absolute mode the result is steps times fixedSlide rather than a running position, so a
    /// step of 1 always lands on the same offset.
    /// </summary>
    public virtual void SlideTexture(int steps)
    {
        int neg = 1;
        if (this.negativeOffset)
        {
            neg = -1;
        }

        if (this.relative)
        {
            if (this.sharedMaterial)
            {
                this.rendC.sharedMaterial.mainTextureOffset = (this.rendC.sharedMaterial.mainTextureOffset + ((steps * neg) * this.fixedSlide));
            }

            else
            {
                this.rendC.material.mainTextureOffset = (this.rendC.material.mainTextureOffset + ((steps * neg) * this.fixedSlide));
            }
        }

        else
        {
            if (this.sharedMaterial)
            {
                this.rendC.sharedMaterial.mainTextureOffset = ((steps * neg) * this.fixedSlide);
            }

            else
            {
                this.rendC.material.mainTextureOffset = ((steps * neg) * this.fixedSlide);
            }
        }
    }

    /// <summary>
    /// Coroutine that adds the frame time to recovering each frame until it reaches recoverTime, so
    /// it ends about recoverTime seconds after it starts.
    /// </summary>
    public virtual System.Collections.IEnumerator RecoverAnim()
    {
        this.recovering = 0;
        while (this.recovering < this.recoverTime)
        {
            this.recovering = (this.recovering + UnityEngine.Time.deltaTime);
            yield return null;
        }
    }

    /// <summary>
    /// Restores full-texture UVs: scale 1, offset 0.
    /// </summary>
    public virtual void DefaultUV()
    {
        if (this.sharedMaterial)
        {
            this.rendC.sharedMaterial.mainTextureScale = UnityEngine.Vector2.one;
            this.rendC.sharedMaterial.mainTextureOffset = UnityEngine.Vector2.zero;
        }

        else
        {
            this.rendC.material.mainTextureScale = UnityEngine.Vector2.one;
            this.rendC.material.mainTextureOffset = UnityEngine.Vector2.zero;
        }
    }

    /// <summary>
    /// Turns a cell index into a UV scale and offset on the shared material. For 2 rows, 2 columns
    /// and cell 3: the scale is 0.5 by 0.5, the column is 3 % 2 = 1, the row is (3 - 1) / 2 = 1,
    /// and the offset is (0.5, 0.5). Cells run along a row first, and row 0 sits at offset y 0, the
    /// bottom of the texture in Unity UVs.
    /// </summary>
    public virtual void ScaleTextureShared(int cell)
    {
        int neg = 1;
        if (this.negativeOffset)
        {
            neg = -1;
        }

        if (this.scaleBySizeInstead)
        {
            this.scaleX = this.cellSizeX;
            this.scaleY = this.cellSizeY;
        }

        else
        {
            this.scaleX = (1f / this.VColumns);
            this.scaleY = (1f / this.URows);
        }

        if (this.scaleBySizeInstead)
        {
            // The counts are rewritten from the sizes after the scale is taken. With cellSizeX
            // 0.25, VColumns becomes 4, and the column and row computed below use the new counts.
            this.URows = UnityEngine.Mathf.FloorToInt((1 / this.cellSizeY));
            this.VColumns = UnityEngine.Mathf.FloorToInt((1 / this.cellSizeX));
        }

        if (this.stretch)
        {
            this.rendC.sharedMaterial.mainTextureScale = new UnityEngine.Vector2(this.scaleX, this.scaleY);
        }

        else
        {
            // Uses the larger of the two scales on both axes, so each axis gets the same scale;
            // 1/4 and 1/2 both become 0.5.
            float squarify = UnityEngine.Mathf.Max(this.scaleX, this.scaleY);
            this.rendC.sharedMaterial.mainTextureScale = new UnityEngine.Vector2(squarify, squarify);
        }

        int xmerge = (cell % this.VColumns);
        int ymerge = ((cell - xmerge) / this.VColumns);
        if (!this.constantOffset)
        {
            this.cOffsetX = 0;
            this.cOffsetY = 0;
        }

        this.rendC.sharedMaterial.mainTextureOffset = (new UnityEngine.Vector2(((this.scaleX * xmerge) + this.cOffsetX), ((this.scaleY * ymerge) + this.cOffsetY)) * neg);
    }

    /// <summary>
    /// Same computation as ScaleTextureShared, applied to this renderer's own material instance.
    /// </summary>
    public virtual void ScaleTexture(int cell)
    {
        int neg = 1;
        if (this.negativeOffset)
        {
            neg = -1;
        }

        if (this.scaleBySizeInstead)
        {
            this.scaleX = this.cellSizeX;
            this.scaleY = this.cellSizeY;
        }

        else
        {
            this.scaleX = (1f / this.VColumns);
            this.scaleY = (1f / this.URows);
        }

        if (this.scaleBySizeInstead)
        {
            this.URows = UnityEngine.Mathf.FloorToInt((1 / this.cellSizeY));
            this.VColumns = UnityEngine.Mathf.FloorToInt((1 / this.cellSizeX));
        }

        if (this.stretch)
        {
            this.rendC.material.mainTextureScale = new UnityEngine.Vector2(this.scaleX, this.scaleY);
        }

        else
        {
            float squarify = UnityEngine.Mathf.Max(this.scaleX, this.scaleY);
            this.rendC.material.mainTextureScale = new UnityEngine.Vector2(squarify, squarify);
        }

        int xmerge = (cell % this.VColumns);
        int ymerge = ((cell - xmerge) / this.VColumns);
        if (!this.constantOffset)
        {
            this.cOffsetX = 0;
            this.cOffsetY = 0;
        }

        this.rendC.material.mainTextureOffset = (new UnityEngine.Vector2(((this.scaleX * xmerge) + this.cOffsetX), ((this.scaleY * ymerge) + this.cOffsetY)) * neg);
    }

    /// <summary>
    /// Takes the scale from x and y and the offset from z and w of one vector, bypassing the grid.
    /// </summary>
    public virtual void UVTileOffset(UnityEngine.Vector4 thecoords)
    {
        if (this.sharedMaterial)
        {
            this.rendC.sharedMaterial.mainTextureScale = new UnityEngine.Vector2(thecoords.x, thecoords.y);
            this.rendC.sharedMaterial.mainTextureOffset = new UnityEngine.Vector2(thecoords.z, thecoords.w);
        }

        else
        {
            this.rendC.material.mainTextureScale = new UnityEngine.Vector2(thecoords.x, thecoords.y);
            this.rendC.material.mainTextureOffset = new UnityEngine.Vector2(thecoords.z, thecoords.w);
        }
    }

    public virtual void Update()
    {
        return;
    }

    public virtual void Main()
    {
    }
}
