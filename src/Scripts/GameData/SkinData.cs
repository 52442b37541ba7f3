/*
 * Gathers the pieces of one skin and reports collection progress from each piece's saved isGet
 * flag. CheckGetSkin stores its answer in isGet, GetEnablePieceCount counts collected pieces, and
 * GetPieceSkinByThemeIndex finds the piece tied to a theme.
 */
using System.Collections.Generic;

public class SkinData
{
    public SKIN_TYPE type = SKIN_TYPE.NONE;

    public bool isGet = false;
    public bool isShowGetEffect = false;

    public List<SkinPieceData> skinPieces = new List<SkinPieceData>();

    public SkinData() { }

    public bool CheckGetSkin()
    {
        // Starts true, so a skin with no pieces counts as owned; the first missing piece sets it
        // false.
        isGet = true;

        for (int i = 0, max = skinPieces.Count; i < max; i++)
        {
            if (!skinPieces[i].m_saveSkinData.isGet)
            {
                isGet = false;
                break;
            }
        }

        return isGet;
    }

    public SkinPieceData GetPieceSkinByThemeIndex(int themeIndex)
    {
        for (int i = 0, max = skinPieces.Count; i < max; i++)
        {
            if (skinPieces[i].m_tableSkinData.theme == themeIndex)
            {
                return skinPieces[i];
            }
        }

        return null;
    }

    public int GetEnablePieceCount()
    {
        int count = 0;

        for (int i = 0, max = skinPieces.Count; i < max; i++)
        {
            if (skinPieces[i].m_saveSkinData.isGet)
            {
                count++;
            }
        }

        return count;
    }
}
