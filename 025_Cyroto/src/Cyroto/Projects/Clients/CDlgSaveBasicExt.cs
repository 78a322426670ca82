using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;

using Cyroto.Client.CardInput;
using Cyroto.Services;

using Cyroto.Client.InputItems;
using Cyroto.Common.Encoder;

using Cyroto.Projects.Progress;
using Cyroto.Bases;
using Cyroto.Common.Split;
using Cyroto.Bases.ClassBases;
using Cyroto.Interfaces;
using System.Data.SqlClient;
using Cyroto.Common.ContextCache;
using System.Data.Common;

namespace Cyroto.Projects.Clients
{
}
