// The module's Utils namespace, which TradeChangeApplicants.aspx.cs imports; nothing in the module's files takes a type from it.
namespace Welririx.CDR.TradeLicense.Utils
{
}
