/*
 * Prints a two-column table of race stats, using the TextMesh on this object as the template for
 * every row. PrintStats runs three steps in order. PrepareStats builds six caption/value pairs
 * from statsManager.raceStats. PrepareTextMeshes clones the template into caption and value
 * meshes. PrintPrepared copies the strings in. The meshes are sized from the stats array, so
 * PrepareStats must come first.
 */
using System;
using UnityEngine;

[Serializable]
public class TriDeStatsPrinter : MonoBehaviour
{
    public StatsManager statsManager;
    public float columnSpacing;
    public float lineSpacing;
    /// <summary>
    /// Built once on the first print and reused by later PrintStats calls.
    /// </summary>
    private TextMesh[] captions;
    private TextMesh[] vals;
    public Stat[] stats;

    public TriDeStatsPrinter()
    {
        this.columnSpacing = 1.3f;
        this.lineSpacing = 0.3f;
    }

    public virtual void Main()
    {
    }

    public virtual void PrepareStats()
    {
        // The sixth entry is blank on both sides.
        this.stats = new Stat[6];
        this.stats[0] = new Stat();
        this.stats[0].caption = "top speed";
        this.stats[0].val = this.statsManager.raceStats.GetMaxSpeedMultiplied() + " mph";
        this.stats[1] = new Stat();
        this.stats[1].caption = "barriers";
        this.stats[1].val = this.statsManager.raceStats.GetBarriers().ToString();
        this.stats[2] = new Stat();
        this.stats[2].caption = "ion orbs";
        this.stats[2].val = this.statsManager.raceStats.GetEnergyCells().ToString();
        this.stats[3] = new Stat();
        this.stats[3].caption = "kions from orbs";
        this.stats[3].val = this.statsManager.raceStats.GetCreditsForOrbs().ToString();
        this.stats[4] = new Stat();
        this.stats[4].caption = "time";
        this.stats[4].val = Helpers.GetFormatTime(this.statsManager.raceStats.GetTime());
        this.stats[5] = new Stat();
        this.stats[5].caption = string.Empty;
        this.stats[5].val = string.Empty;
    }

    protected virtual void PrepareTextMeshes()
    {
        // Meshes are built only on the first call; later calls just rewrite their text.
        if ((this.captions == null) || (this.vals == null))
        {
            this.captions = new TextMesh[this.stats.Length];
            this.vals = new TextMesh[this.stats.Length];
            // Row 0's caption is this object's own TextMesh; every other mesh is cloned from it.
            this.captions[0] = (TextMesh)this.GetComponent(typeof(TextMesh));
            // The value clone is re-parented next to this object, right-anchored and moved
            // columnSpacing to the left of the caption's origin.
            this.vals[0] = (TextMesh)UnityEngine.Object.Instantiate(this.captions[0], this.transform.position, this.transform.rotation);
            this.vals[0].transform.parent = this.transform.parent;
            this.vals[0].transform.localScale = this.transform.localScale;
            this.vals[0].anchor = TextAnchor.MiddleRight;
            float valX = this.vals[0].transform.localPosition.x - this.columnSpacing;
            Vector3 localPosition = this.vals[0].transform.localPosition;
            localPosition.x = valX;
            this.vals[0].transform.localPosition = localPosition;
            for (int i = 1; i < this.stats.Length; i++)
            {
                this.captions[i] = (TextMesh)UnityEngine.Object.Instantiate(this.captions[0], this.transform.position, this.transform.rotation);
                this.captions[i].transform.parent = this.transform.parent;
                this.captions[i].transform.localScale = this.transform.localScale;
                // Row i is moved down by lineSpacing*i: with the default 0.3, row 3 sits 0.9 below
                // row 0.
                float captionY = this.captions[i].transform.localPosition.y - (this.lineSpacing * i);
                Vector3 captionPosition = this.captions[i].transform.localPosition;
                captionPosition.y = captionY;
                this.captions[i].transform.localPosition = captionPosition;
                // Each value is cloned from its row's caption, so it inherits the row's lowered Y
                // before its X shift.
                this.vals[i] = (TextMesh)UnityEngine.Object.Instantiate(this.captions[i], this.captions[i].transform.position, this.captions[i].transform.rotation);
                this.vals[i].transform.parent = this.transform.parent;
                this.vals[i].transform.localScale = this.transform.localScale;
                this.vals[i].anchor = TextAnchor.MiddleRight;
                valX = this.vals[i].transform.localPosition.x - this.columnSpacing;
                localPosition = this.vals[i].transform.localPosition;
                localPosition.x = valX;
                this.vals[i].transform.localPosition = localPosition;
            }
        }
    }

    protected virtual void PrintPrepared()
    {
        for (int i = 0; i < this.stats.Length; i++)
        {
            this.captions[i].text = this.stats[i].caption;
            this.vals[i].text = this.stats[i].val;
        }
    }

    public virtual void PrintStats()
    {
        this.PrepareStats();
        this.PrepareTextMeshes();
        this.PrintPrepared();
    }

    public virtual void Update()
    {
    }
    [Serializable]
    public class Stat
    {
        public string caption;
        public string val;

        /// <summary>
        /// Empty defaults let a blank row print without null text.
        /// </summary>
        public Stat()
        {
            this.caption = string.Empty;
            this.val = string.Empty;
        }

    }
}
