/*
 * Defines the callback shape for section new-page events, receiving the sender and a
 * SectionNewPageEventArgs.
 */
namespace JalvoRia.VBReport.Web
{
    public delegate void SectionNewPageEventHandler(object sender, SectionNewPageEventArgs e);
}
