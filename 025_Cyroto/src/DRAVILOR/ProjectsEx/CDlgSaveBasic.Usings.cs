using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;

using Cyroto.Client.CardInput;
using Cyroto.Common.CustomerEntity;
using Cyroto.Services;

using Cyroto.Client.InputItems;
using Cyroto.Common.Encoder;


namespace DRAVILOR.ProjectsEx
{
}
