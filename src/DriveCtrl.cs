/*
 * Tracks one subst drive mapping per instance and reports how a requested mapping compares with
 * what the system already has. SetDrive asks SubstWrapper for the letter's current target, then
 * creates, keeps, replaces or only records a mapping. SetDriveSub refills the shared driveSetInfo
 * with letter, path, state, shell icon and volume label. Mapping errors are stored there as
 * CANT_MAP_PATH with their message rather than thrown, and the getters read that record back.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

namespace subst_FE
{

  public class DriveCtrl {

    /// <summary>
    /// Outcome of SetDrive; INVALID_PATH_SPECIFIED is also what SetDrive returns when subst or the
    /// drive lookup throws, because ret keeps its initial value on that path.
    /// </summary>
    public enum DRIVE_MAP_RESULT {
      PATH_MAPPED_CORRECTLY ,
      SAME_PATH_MAPPED ,
      SAME_PATH_MAPPED_BUT_DATA_WRONG ,
      SPECIFIED_PATH_REMAPPED ,
      ANOTHER_PATH_MAPPED ,
      INVALID_DRIVE_SPECIFIED,
      INVALID_PATH_SPECIFIED,
      NO_DRIVELETTER_ENABLE
    };

    public enum DRIVE_PATH_STATE {
      NO_PATH_MAPPED ,
      PATH_MAPPED ,
      CANT_MAP_PATH
    };

    public struct DRIVE_SET_INFO {
      public char             driveLetter;                       // Target Drive Letter
      public string           physicalPath;                      // Target Physical path
      public string           volumeLabel;                       // Target Volume Label
      public string           currentVolumeLabel;                // Current(last) Volume Label
      public string           currentPhysicalPath;               // Current(last) Physical path
      public DRIVE_PATH_STATE driveMapState;                        // Mapping state of the drive set
      public string           errorMessage;                      // Error Message when mapping fails
      public System.Drawing.Image iconData;                      // Icon data
    };

    public DriveCtrl() {
      SetDefault();
    }

    /// <summary>
    /// Resets driveSetInfo to the unmapped state; '0' serves as the no-letter value, which
    /// SetDrive's IsLetter check never accepts as input.
    /// </summary>
    private void SetDefault() {
      driveSetInfo.driveMapState    = DRIVE_PATH_STATE.NO_PATH_MAPPED;
      driveSetInfo.driveLetter      = '0';
      driveSetInfo.physicalPath     = null;
      driveSetInfo.volumeLabel      = null;
      driveSetInfo.currentPhysicalPath = null;
      driveSetInfo.currentVolumeLabel = null;
      driveSetInfo.errorMessage     = null;
      driveSetInfo.iconData         = subst_FE.Properties.Resources.ImageNoIconDrive;
    }

    private DRIVE_SET_INFO driveSetInfo;

    /// <summary>
    /// Mirrors the shell's SHFILEINFO layout so SHGetFileInfo can fill it by reference; the fixed
    /// string sizes must match the native buffers.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
     private struct SHFILEINFO
     {
         public IntPtr hIcon;
         public IntPtr iIcon;
         public uint dwAttributes;
         [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
         public string szDisplayName;
         [MarshalAs(UnmanagedType.ByValTStr,SizeConst=80)]
         public string szTypeName;
    };

    const uint SHGFI_ICON      = 0x100;
    const uint SHGFI_LARGEICON = 0x000;
    const uint SHGFI_SMALLICON = 0x001;

    [DllImport( "shell32.dll" )]
    static extern IntPtr SHGetFileInfo( string pszPath, uint dwFileAttributes,
                                       ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

    [DllImport( "user32.dll" )]
    static extern bool DestroyIcon( IntPtr hIcon );

    [DllImport( "kernel32.dll", SetLastError = true )]
    static extern bool SetVolumeLabel( string lpRootPathName, string lpVolumeName );

   /// <summary>
   /// Asks the shell for the drive root's icon and copies it into a managed bitmap; if the call
   /// returns zero, the bundled no-icon image is used instead.
   /// </summary>
   private Image MakeDriveIcon( char driveLetter ) {
     Image ret;

     SHFILEINFO shinfo = new SHFILEINFO();
     IntPtr hResult = SHGetFileInfo( (driveLetter + ":\\"), 0,
                                              ref shinfo, (uint)Marshal.SizeOf( shinfo ),
                                              SHGFI_ICON );
     if ( hResult != IntPtr.Zero ) {
        Icon largeIcon = System.Drawing.Icon.FromHandle( shinfo.hIcon );
        ret = largeIcon.ToBitmap();
        // FromHandle does not own the handle, so the shell's icon is destroyed here
        largeIcon.Dispose();
        DestroyIcon( shinfo.hIcon );
     }
     else {
       ret = subst_FE.Properties.Resources.ImageNoIconDrive;
     }
     return ret;
   }

    /// <summary>
    /// Runs subst only when doSubst is true; callers that found the mapping already in place pass
    /// false. SetDefault runs first, so an exception from subst, the icon or the label lookup
    /// reaches SetDrive after the record was already cleared.
    /// </summary>
    private void SetDriveSub(char driveLetter,string physicalPath,bool doSubst) {
      try {
        SetDefault();
        driveSetInfo.driveLetter   = Char.ToUpper(driveLetter);
        driveSetInfo.physicalPath  = physicalPath;
        if (doSubst) {
          SubstWrapper.SubstSetDrive(driveLetter,physicalPath);
        }
        driveSetInfo.driveMapState = DRIVE_PATH_STATE.PATH_MAPPED;
        driveSetInfo.iconData      = MakeDriveIcon(driveLetter);

        driveSetInfo.volumeLabel   = new DriveInfo(driveLetter.ToString()).VolumeLabel;
      }
      catch ( System.SystemException e ) {
        // 内部で発生したのは投げる
        throw e;
      }
    }

    // Return value indicates setting result
    public DRIVE_MAP_RESULT SetDrive( char driveLetter,string physicalPath, bool bSetForce )
    {
       if( !Char.IsLetter(driveLetter) ) {
         throw new System.SystemException("Invalid Drive Letter in SetDrive");
       }

       DRIVE_MAP_RESULT ret = DRIVE_MAP_RESULT.INVALID_PATH_SPECIFIED;

       // Once mapped or failed, an instance stays bound to its letter; the check ignores case, so
       // 'd' and 'D' are the same drive.
       if ((driveSetInfo.driveMapState != DRIVE_PATH_STATE.NO_PATH_MAPPED) &&
              (Char.ToUpper(driveSetInfo.driveLetter) != Char.ToUpper(driveLetter)) ) {
         // このインスタンスのドライブレターでのアクセスのみ認める
         ret = DRIVE_MAP_RESULT.INVALID_DRIVE_SPECIFIED;
       }
       else {
         try
         {
           // An empty string means subst lists no mapping for this letter.
           string lastPhyPath = SubstWrapper.SubstGetDrive(driveLetter);
           if (lastPhyPath.Length == 0) {
             SetDriveSub(driveLetter,physicalPath,true);
             ret = DRIVE_MAP_RESULT.PATH_MAPPED_CORRECTLY;
           }
           else if (String.Compare(lastPhyPath,physicalPath,true) == 0) {
             // Must be taken before SetDriveSub, whose SetDefault clears physicalPath; e.g. a
             // stored null or C:\old against a requested C:\work is non-zero, so the drive is
             // right but this record was not.
             int stat = String.Compare(driveSetInfo.physicalPath,physicalPath,true);
             SetDriveSub(driveLetter,physicalPath,false);

             if (stat == 0) {
               ret = DRIVE_MAP_RESULT.SAME_PATH_MAPPED;
             }
             else {
               ret = DRIVE_MAP_RESULT.SAME_PATH_MAPPED_BUT_DATA_WRONG;
             }
           }
           else if (bSetForce) {
             // Removes the existing mapping before subst maps the new path to the same letter.
             SubstWrapper.SubstDelDrive(driveLetter);
             SetDriveSub(driveLetter,physicalPath,true);
             ret = DRIVE_MAP_RESULT.SPECIFIED_PATH_REMAPPED;
           }
           else {
             // Records the path the drive actually points at, not physicalPath.
             SetDriveSub(driveLetter,lastPhyPath,false);
             // Example: drive mapped to C:\a, request C:\b without force; C:\a stays mapped and is
             // what gets recorded.
             ret = DRIVE_MAP_RESULT.ANOTHER_PATH_MAPPED;
           }
         }
         catch ( System.SystemException e ) {
           // The requested letter and path are kept, the broken-drive image is shown, and the
           // exception text is stored for GetSubstErrorMessage.
           SetDefault();
           driveSetInfo.driveLetter   = Char.ToUpper(driveLetter);
           driveSetInfo.physicalPath  = physicalPath;
           driveSetInfo.driveMapState = DRIVE_PATH_STATE.CANT_MAP_PATH;
           driveSetInfo.iconData      = subst_FE.Properties.Resources.ImageBrokenDrive;
           driveSetInfo.errorMessage  = e.Message;
           Console.WriteLine( driveSetInfo.errorMessage );
         }
       }

       return ret;
    }

    /// <summary>
    /// Rethrows subst's error; driveSetInfo is left unchanged either way.
    /// </summary>
    public void DelDrive( ) {
      try
      {
        SubstWrapper.SubstDelDrive(driveSetInfo.driveLetter);
      }
      catch( System.SystemException e ) {
        throw e;
      }
    }

    /// <summary>
    /// Returns a copy of the struct, so callers can't change this instance's fields, though
    /// iconData still refers to the same Image.
    /// </summary>
    public DRIVE_SET_INFO GetDrive() {
      return driveSetInfo;
    }

    public Image GetDriveIcon() {
      return driveSetInfo.iconData;
    }

    public char GetDriveLetter() {
      return driveSetInfo.driveLetter;
    }

    public string GetPhysicalPath() {
      return driveSetInfo.physicalPath;
    }

    public string GetSubstErrorMessage() {
      return driveSetInfo.errorMessage;
    }
  };
}
