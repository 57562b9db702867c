/*
 * Defines the callback shape for section end-page events, receiving the sender and a
 * SectionEndPageEventArgs.
 */
namespace JalvoRia.VBReport.Web
{
    public delegate void SectionEndPageEventHandler(object sender, SectionEndPageEventArgs e);
}
