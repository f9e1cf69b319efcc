/*
 * Loads every Texture2D under a Resources folder into a name-keyed dictionary, then exposes the
 * names as an array and sets MIsLoaded; until Load runs, MImgNames is null and MImages is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImgDictionary {

	public const string IMG_SUFFIX = "png";
    public const string PATH_PREFIX = "file://";
    
    private string mPathToImgFolder;
    private int mImgWidth;
    private int mImgHeight;
    
    private bool mIsLoaded = false;
    public bool MIsLoaded {
		get {
	        return mIsLoaded;
	    }
	}
    
    private string[] mImgNames;
    public string[] MImgNames {
		get {
	        return mImgNames;
	    }
	}   
        
    private Dictionary<string, Texture2D> mImages;
    public Dictionary<string, Texture2D> MImages {
        get {
            return mImages;
        }
    }
    
    public ImgDictionary(string pPath, int pWidth, int pHeight) {
        mImages = new Dictionary<string, Texture2D>();
        mImgWidth = pWidth;
        mImgHeight = pHeight;
        mPathToImgFolder = pPath;
    }
    
    public void Load() {
        Texture2D[] imgsArr = Resources.LoadAll<Texture2D>(mPathToImgFolder);
        foreach (Texture2D img in imgsArr) {
            // Dictionary.Add throws ArgumentException on a repeated name, so two textures sharing
            // a name, or a second Load call, stop loading partway.
            mImages.Add(img.name, img);
        }
        mIsLoaded = true;
        
        mImgNames = new string[mImages.Keys.Count];
        mImages.Keys.CopyTo(mImgNames, 0);
    }
}
