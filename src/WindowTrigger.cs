/*
 * Defines the window trigger, registered as "amwindowtrigger" with its construct and WindowBinder.
 * Describe reads the binder and the window property binding it carries, and writes one sentence
 * for the window state. It then appends optional clauses in this order: class and handle filters,
 * a non-default delay, a child-window note, and required objects.
 */
using AutoMate.Resources.Triggers.Window;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;
using System;
using System.Drawing;
using System.Text;

namespace AutoMate.Triggers.Stock
{
  [TriggerAttribute( "amwindowtrigger", Construct = typeof( Constructs.v11.WindowTriggerConstruct ),
    Binder = typeof( AutoMate.Triggers.Stock.Binders.WindowBinder ), LicenseId = "F619EC4C-42A9-4AB2-9C02-F5C6F80A3F23" )]
  public class WindowTrigger : Trigger
  {
    #region Branding
    public override string VectorDrawingBrush
    {
      get
      {
        return R.VectorDrawingBrush;
      }
    }
    public override string Label
    {
      get
      {
        return R.TriggerLabel;
      }
    }
    public override string Title
    {
      get
      {
        return R.TriggerTitle;
      }
    }
    public override string Description
    {
      get
      {
        return R.TriggerDescription1;
      }
    }

    public override Icon TriggerIcon16
    {
      get
      {
        return IconHelper.GetSize16( R.TriggerWindow );
      }
    }

    public override Icon TriggerIcon24
    {
      get
      {
        return IconHelper.GetSize24( R.TriggerWindow );
      }
    }

    public override Icon TriggerIcon32
    {
      get
      {
        return IconHelper.GetSize32( R.TriggerWindow );
      }
    }

    public override Icon TriggerIcon48
    {
      get
      {
        return IconHelper.GetSize48( R.TriggerWindow );
      }
    }

    public override Icon TriggerIcon64
    {
      get
      {
        return IconHelper.GetSize64( R.TriggerWindow );
      }
    }

    public override HelpTopics HelpTopic
    {
      get
      {
        // ObraNix gets the P4D window topic; other suites get the plain one.
        return ( Library.Suite == HostSuite.ObraNix ? HelpTopics.HelpP4DTriggerWindow : HelpTopics.HelpTriggerWindow );
      }
    }
    #endregion

    #region Describe

    protected override void Describe( Triggers.IBinder binder, StringBuilder sb )
    {
      var windowBinder = ( WindowBinder )binder;
      // The title, class and handle filters live on this binding, not on the binder itself.
      Accessibility.Bindings.WindowPropertySetBinding windowBinding = windowBinder.WindowBinding;
      if( windowBinder.WindowState == WindowState.Open )
      {
        // Only the exact string "*" counts as any window here. Unlike the process trigger, an
        // empty title takes the titled branch.
        if( String.Equals( windowBinding.WindowTitle, "*" ) )
        {
          // OnlyWhenOpened picks the once variant for both appearing and disappearing windows.
          if( windowBinder.OnlyWhenOpened )
            sb.Append( R.AMCMWINDOWTRIGGER_APPEARONCENOTITLE_DESC );
          else
            sb.Append( R.AMCMWINDOWTRIGGER_APPEARNOTITLE_DESC );
        }
        else
        {
          if( windowBinder.OnlyWhenOpened )
            sb.AppendFormat( R.AMCMWINDOWTRIGGER_APPEARONCETITLE_DESC_f, windowBinding.WindowTitle );
          else
            sb.AppendFormat( R.AMCMWINDOWTRIGGER_APPEARTITLE_DESC_f, windowBinding.WindowTitle );
        }
      }
      else if( windowBinder.WindowState == WindowState.Closed )
      {
        if( String.Equals( windowBinding.WindowTitle, "*" ) )
        {
          if( windowBinder.OnlyWhenOpened )
            sb.Append( R.AMCMWINDOWTRIGGER_DISAPPEARONCENOTITLE_DESC );
          else
            sb.Append( R.AMCMWINDOWTRIGGER_DISAPPEARNOTITLE_DESC );
        }
        else
        {
          if( windowBinder.OnlyWhenOpened )
          {
            sb.AppendFormat( R.AMCMWINDOWTRIGGER_DISAPPEARONCETITLE_DESC_f, windowBinding.WindowTitle );
          }
          else
          {
            sb.AppendFormat( R.AMCMWINDOWTRIGGER_DISAPPEARTITLE_DESC_f, windowBinding.WindowTitle );
          }
        }
      }
      else if( windowBinder.WindowState == WindowState.Focused )
      {
        if( String.Equals( windowBinding.WindowTitle, "*" ) )
        {
          sb.Append( R.AMCMWINDOWTRIGGER_FOCUSNOTITLE_DESC );
        }
        else
        {
          sb.AppendFormat( R.AMCMWINDOWTRIGGER_FOCUSTITLE_DESC_f, windowBinding.WindowTitle );
        }
        // Only the focused state adds this note, and only when HoldFocus is false.
        if( !windowBinder.HoldFocus )
        {
          sb.AppendFormat( R.NotHoldFocus );
        }
      }
      else if( windowBinder.WindowState == WindowState.NotFocused )
      {
        // The not-focused state has no once variant and no hold-focus variant.
        if( String.Equals( windowBinding.WindowTitle, "*" ) )
        {
          sb.Append( R.AMCMWINDOWTRIGGER_BACKGROUNDNOTITLE_DESC );
        }
        else
        {
          sb.AppendFormat( R.AMCMWINDOWTRIGGER_BACKGROUNDTITLE_DESC_f, windowBinding.WindowTitle );
        }
      }

      // A class filter is shown only when it is switched on and its value is not "*". A handle
      // filter likewise needs its flag and a value other than "0".
      if( windowBinding.IsFilteredByWindowClass && !String.Equals( windowBinding.WindowClass, "*" ) )
        sb.AppendFormat( R.AMWINDOW_CLASS_f, windowBinding.WindowClass );

      if( windowBinding.IsFilteredByWindowHandle && !String.Equals( windowBinding.WindowHandle, "0" ) )
        sb.AppendFormat( R.AMWINDOW_HANDLE_f, windowBinding.WindowHandle );

      // With the one-second DefaultDelay nothing is written. Any other delay, for example 2500 ms,
      // is formatted into the delay clause.
      if( windowBinder.TriggerDelay != DefaultDelay )
        sb.AppendFormat( R.AMCMWINDOWTRIGGER_DELAY_DESC_f, windowBinder.TriggerDelay );
      if( windowBinder.IsChildWindow )
        sb.Append( R.AMFOCUSEDWINDOW_GETCHILDFOCUSED_DESC );
      // Each object binding contributes its Description, and these are joined with a comma and a
      // space into one clause. With no bindings, the placeholder gets an empty string.
      if( windowBinder.MustContainObjects )
      {
        var propsList = new System.Collections.Generic.List<string>();
        foreach( Accessibility.Bindings.ObjectPropertySetBinding binding in windowBinder.ObjectBindings )
          propsList.Add( binding.Description );

        sb.AppendFormat( R.AMWINDOW_OBJECTS_f, String.Join( ", ", propsList ) );
      }

    }
    #endregion

    /// <summary>
    /// Describe compares TriggerDelay against this one-second value and leaves out the delay clause
    /// when the two are equal.
    /// </summary>
    public readonly TimeSpan DefaultDelay = TimeSpan.FromMilliseconds( 1000.0d );
  }
}
