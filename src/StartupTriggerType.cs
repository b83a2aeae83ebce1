/*
 * Startup trigger kinds; unlike the other enums here, members carry no EnumMarkup attribute.
 */
namespace AutoMate.Triggers.Stock
{
    public enum StartupTriggerType
    {
        TaskServiceStartup, 
        AnyUserLogin, 
        SpecificUserLogin
    }
}
