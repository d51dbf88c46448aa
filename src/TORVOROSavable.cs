using System;

/// <summary>
/// Something TORVOROFilesUtils writes to disk. savedVersion is stamped on every save; a file of
/// another version gets updateToNewVersion after loading. encrypt runs just before the object is
/// written and decrypt right after (and after loading), so a subclass can keep fields scrambled on
/// disk only; the defaults store the fields as they are.
/// </summary>
[Serializable]
public abstract class TORVOROSavable
{
    public short savedVersion = TORVOROConst.saveVersion;

    public virtual void updateToNewVersion(short oldVersion, short newVersion)
    {
        TORVOROBaseAbstract.i(GetType().Name + " save updated from version " + oldVersion + " to " + newVersion);
    }

    public virtual void encrypt()
    {
    }

    public virtual void decrypt()
    {
    }
}
