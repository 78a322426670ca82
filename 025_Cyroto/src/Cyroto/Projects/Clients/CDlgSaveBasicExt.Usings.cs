using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;

using Cyroto.Client.CardInput;
using Cyroto.Common.CustomerEntity;
using Cyroto.Services;

using Cyroto.Client.InputItems;
using Cyroto.Common.Encoder;

using Cyroto.Projects.Progress;
using Cyroto.Bases;
using Cyroto.Common.Split;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Bases.ClassBases;
using Cyroto.Interfaces;
using Cyroto.Client.InputItems.Items;
using Cyroto.Interfaces.Sql.Exts;
using Cyroto.Datas.SqlServer.XElement;
using System.Data.SqlClient;
using Cyroto.Common.ContextCache;
using System.Data.Common;
using Cyroto.Datas.XElement;
using Cyroto.Interfaces.Sql;
using Cyroto.Client.BizUIS.Interfaces;


namespace Cyroto.Projects.Clients
{
}
