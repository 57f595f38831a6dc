using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Reports;
