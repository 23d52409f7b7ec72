// Stand-in for the company's web back end that MainProject's Program.cfg["url"] points at: the api/system/...
// JSON calls of OnLineSetUp, the OnLine delivery screens, login, plan, store and order choice; also, for requests
// sent through http_proxy, the two update hosts of OnLineNavigation.versionUp_Click (ip.jsp, OldUpdateList.xml).
// Replies are computed from the data file (dictionaries, DC and scales, users, stores, products, plans,
// requisitions) and from what was posted before; after every change the whole state is written to the output copy.
// Also PosCommons GetCardData's prepaid-card calls valueCard/cards (balance) and valueCard/current (top-up/payment).
// Start: WebBackend [--port N] [--data seed.json] [--out copy.json]  (or env WEB_PORT, WEB_DATA, WEB_OUT).
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

static class WebBackend
{
    const string Delivery = "api/system/factory/delivery/";
    static JsonObject db;
    static string outPath, dataDir;
    static readonly object gate = new object();
    static readonly JsonSerializerOptions opts = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    static void Main(string[] args)
    {
        string Arg(string name, string env, string def)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(env) ?? def;
        }
        int port = int.Parse(Arg("--port", "WEB_PORT", "18080"));
        string data = Path.GetFullPath(Arg("--data", "WEB_DATA", Path.Combine(AppContext.BaseDirectory, "data.json")));
        outPath = Path.GetFullPath(Arg("--out", "WEB_OUT", Path.Combine(AppContext.BaseDirectory, "data.out.json")));
        dataDir = Path.GetDirectoryName(data);
        db = JsonNode.Parse(File.ReadAllText(data)).AsObject();
        foreach (var r in All("requisitions").Where(r => S(r, "postingDate") == ""))
            r["postingDate"] = DateTime.Today.ToString("yyyy-MM-dd");
        Save();

        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseKestrel(k => { k.Listen(IPAddress.Loopback, port); k.AllowHostHeaderOverride = true; });
        var app = builder.Build();
        app.Run(Handle);
        Console.WriteLine("WebBackend on http://127.0.0.1:" + port + "/  data " + data + "  copy " + outPath);
        app.Run();
    }

    static async Task Handle(HttpContext ctx)
    {
        string path = (ctx.Request.Path.Value ?? "/").TrimStart('/');
        string body = await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
        string type = "application/json;charset=UTF-8", reply;
        int status = 200;
        lock (gate)
        {
            if (path.EndsWith("ip.jsp"))
            {
                reply = ctx.Connection.RemoteIpAddress + " 本机地址";
                type = "text/html;charset=UTF-8";
            }
            else if (path.EndsWith("DistributionUpdate/OldUpdateList.xml"))
            {
                reply = File.ReadAllText(Path.Combine(dataDir, "UpdateList.xml"));
                type = "text/xml;charset=UTF-8";
            }
            else
            {
                reply = Api(path, k => ctx.Request.Query[k].ToString(), body);
                if (reply == null)
                {
                    status = 404;
                    reply = Fail("接口不存在:" + path);
                }
            }
        }
        Console.WriteLine(ctx.Request.Method + " " + ctx.Request.Host + "/" + path + ctx.Request.QueryString + " " + body + " -> " + status + " " + (reply.Length > 200 ? reply.Substring(0, 200) + "..." : reply));
        byte[] bytes = Encoding.UTF8.GetBytes(reply);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength = bytes.Length;
        await ctx.Response.Body.WriteAsync(bytes);
    }

    static string Api(string path, Func<string, string> q, string body)
    {
        if (path == "api/system/dict/data/type")
            return (db["dict"]?[q("dictType")] ?? new JsonArray()).ToJsonString(opts);
        if (path == "api/system/user/login")
            return Login(Body(body));
        if (path == "valueCard/cards")
            return CardQuery(Body(FormJson(body)));
        if (path == "valueCard/current")
            return CardChange(Body(FormJson(body)));
        if (!path.StartsWith(Delivery))
            return null;
        switch (path.Substring(Delivery.Length))
        {
            case "selectStorePlan": return StorePlans(q("factoryId"));
            case "selectProductPlan": return ProductPlans(q("factoryId"), q("scaleId"));
            case "selectStoreList": return StoreList(q("factoryId"));
            case "selectOrderList": return OrderList(q("factoryId"), q("productStoreId"));
            case "getNewDocId": return NewDocId(q("scaleId"));
            case "selectProductType": return Ok(db["dict"]?["product_type"]?.DeepClone() ?? new JsonArray());
            case "selectProductList": return ProductList(q("productStoreId"), q("factoryId"), q("productTypeId"), q("product"));
            case "selectPsDoc": return SelectPsDoc(q("storePlanId"), q("scaleId"), q("productPlanId"), q("maxDiffTime"));
            case "selectUsedPsItems": return Ok(UsedItems(q("docId"), q("scaleId")));
            case "getMaxBox": return MaxBox(q("docId"), q("scaleId"));
            case "saveOrUpdateItem": return SaveItem(Body(body));
            case "weighBox": return WeighBox(Body(body));
            case "clearPsItem": return ClearItems(Body(body));
            case "rejectPsItem": return RejectItem(Body(body));
            case "updateDoc": return UpdateDoc(Body(body));
            case "submit": return Submit(Body(body), q("docId"));
            case "cancelDoc": return CancelDoc(Body(body));
            case "replenish": return Replenish(Body(body));
            case "print": return Print(Body(body));
        }
        return null;
    }

    // ---------- login, plans, stores, orders (for OnLineLogin, OnLinePlanForm, OnLineStoreList, OnLineOrderData) ----------

    static string Login(JsonObject b)
    {
        var user = Find("users", "userLoginId", S(b, "userName"));
        if (user == null || S(user, "password") != S(b, "password"))
            return Fail("用户名或密码错误");
        var factory = Find("factories", "factoryId", S(user, "factoryId"));
        if (S(b, "factoryId") != "" && S(b, "factoryId") != S(factory, "factoryId"))
            return Fail("用户不属于配送中心[" + S(b, "factoryId") + "]");
        var scale = factory?["scales"]?.AsArray().OfType<JsonObject>().FirstOrDefault(s => S(s, "scaleId") == S(b, "scaleId"));
        if (S(b, "scaleId") != "" && scale == null)
            return Fail("秤号[" + S(b, "scaleId") + "]未在配送中心登记");
        return Ok(new JsonObject
        {
            ["userLoginId"] = S(user, "userLoginId"), ["partyId"] = S(user, "partyId"), ["name"] = S(user, "name"),
            ["printTel"] = S(user, "printTel"), ["productStoreId"] = S(factory, "factoryId"), ["storeName"] = S(factory, "factoryName"),
            ["scaleId"] = S(b, "scaleId"), ["isWeight"] = scale == null ? "Y" : S(scale, "isWeight"),
            ["weight"] = V(scale, "weight"), ["windowId"] = S(scale, "windowId")
        });
    }

    static string StorePlans(string factoryId)
    {
        var rows = new JsonArray();
        foreach (var p in All("storePlans").Where(p => factoryId == "" || S(p, "factoryId") == factoryId))
        {
            var stores = p["stores"].AsArray().Select(s => s.ToString()).ToList();
            rows.Add(new JsonObject
            {
                ["deliveryPlanId"] = S(p, "deliveryPlanId"), ["description"] = S(p, "description"), ["facilityName"] = S(p, "facilityName"),
                ["pscConver"] = S(p, "pscConver"), ["storeCount"] = stores.Count,
                ["openDocCount"] = All("requisitions").Count(r => S(r, "status") == "OPEN" && stores.Contains(S(r, "storeId")))
            });
        }
        return Ok(rows);
    }

    static string ProductPlans(string factoryId, string scaleId)
    {
        var rows = new JsonArray();
        foreach (var p in All("productPlans").Where(p => S(p, "enabled") == "Y" && (factoryId == "" || S(p, "factoryId") == factoryId)
                 && (scaleId == "" || p["scales"].AsArray().Any(s => s.ToString() == scaleId))))
            rows.Add(new JsonObject
            {
                ["planId"] = S(p, "planId"), ["planName"] = S(p, "planName"), ["productStoreId"] = S(p, "factoryId"), ["enabled"] = S(p, "enabled"),
                ["updateUser"] = S(p, "updateUser"), ["remarks"] = S(p, "remarks"), ["productCount"] = p["products"].AsArray().Count
            });
        return Ok(rows);
    }

    static string StoreList(string factoryId)
    {
        var rows = new JsonArray();
        foreach (var st in All("stores").Where(s => factoryId == "" || S(s, "factoryId") == factoryId))
            rows.Add(new JsonObject
            {
                ["productStoreId"] = S(st, "storeId"), ["storeName"] = Display(st), ["storeNames"] = S(st, "storeName"),
                ["brandName"] = S(st, "brand"), ["productStoreTypeId"] = S(st, "storeType"), ["storeStatus"] = S(st, "status"),
                ["geoName"] = S(st, "geoName"), ["telephone"] = S(st, "telephone"), ["address"] = S(st, "address"),
                ["openDocCount"] = All("requisitions").Count(r => S(r, "status") == "OPEN" && S(r, "storeId") == S(st, "storeId"))
            });
        return Ok(rows);
    }

    static string OrderList(string factoryId, string storeId)
    {
        var rows = new JsonArray();
        foreach (var r in All("requisitions").Where(r => S(r, "status") == "OPEN" && (storeId == "" || S(r, "storeId") == storeId)).OrderBy(r => S(r, "postingDate")))
        {
            var st = Find("stores", "storeId", S(r, "storeId"));
            if (factoryId != "" && S(st, "factoryId") != factoryId) continue;
            rows.Add(new JsonObject
            {
                ["docId"] = S(r, "docId"), ["storeId"] = S(st, "storeId"), ["storeName"] = Display(st), ["storeNames"] = S(st, "storeName"),
                ["factoryName"] = S(Find("factories", "factoryId", S(st, "factoryId")), "factoryName"), ["postingDate"] = S(r, "postingDate"),
                ["psMode"] = PsModeName(st), ["geoName"] = S(st, "geoName"), ["lineCount"] = r["lines"].AsArray().Count
            });
        }
        return Ok(rows);
    }

    static string NewDocId(string scaleId)
    {
        int seq = Int(db, "docSeq") + 1;
        db["docSeq"] = seq;
        string docId = "SD" + DateTime.Now.ToString("yyyyMMdd") + seq.ToString("D4");
        A("docNos").Add(new JsonObject { ["docId"] = docId, ["scaleId"] = scaleId, ["createdAt"] = Now() });
        Save();
        return Ok(docId);
    }

    // ---------- products ----------

    static string ProductList(string storeId, string factoryId, string typeId, string text)
    {
        var st = Find("stores", "storeId", storeId);
        if (st == null) return Fail("门店[" + storeId + "]不存在");
        if (factoryId != "" && S(st, "factoryId") != factoryId) return Fail("门店[" + storeId + "]不属于配送中心[" + factoryId + "]");
        var rows = new JsonArray();
        foreach (var p in All("products").Where(p => (typeId == "" || S(p, "typeId") == typeId)
                 && (text == "" || S(p, "productId").Contains(text) || S(p, "productName").Contains(text))).OrderBy(p => Int(p, "seqNum")))
            rows.Add(new JsonObject
            {
                ["prodcutId"] = S(p, "productId"), ["productName"] = S(p, "productName"), ["seqNum"] = V(p, "seqNum"),
                ["uomId"] = S(p, "uomId"), ["uom"] = S(p, "uom"), ["xsPrice"] = V(p, "salePrice"), ["wlPrice"] = V(p, "deliveryPrice"),
                ["tare"] = V(p, "tare"), ["packQuantity"] = V(p, "packQuantity"), ["packWeight"] = V(p, "packWeight"),
                ["packType"] = S(p, "packType"), ["tareType"] = S(p, "tareType")
            });
        return Ok(rows);
    }

    // ---------- automatic delivery: requisition lines of a store plan x product plan ----------

    static string SelectPsDoc(string storePlanId, string scaleId, string productPlanId, string maxDiffTime)
    {
        var plan = Find("storePlans", "deliveryPlanId", storePlanId);
        if (plan == null) return Fail("门店配送方案[" + storePlanId + "]不存在");
        var pp = Find("productPlans", "planId", productPlanId);
        if (pp == null) return Fail("商品配送方案[" + productPlanId + "]不存在");
        var products = pp["products"].AsArray().Select(p => p.ToString()).ToList();
        int.TryParse(maxDiffTime, out int days);
        foreach (string storeId in plan["stores"].AsArray().Select(s => s.ToString()))
            foreach (var req in All("requisitions").Where(r => S(r, "storeId") == storeId && S(r, "status") == "OPEN"
                     && (days <= 0 || DateTime.Parse(S(r, "postingDate")) >= DateTime.Today.AddDays(-days))).OrderBy(r => S(r, "postingDate")).ThenBy(r => S(r, "docId")))
            {
                string docId = S(req, "docId");
                var lines = req["lines"].AsArray().OfType<JsonObject>().Where(l => products.Contains(S(l, "productId")) && !Covered(docId, Int(l, "lineNo")))
                    .OrderBy(l => products.IndexOf(S(l, "productId"))).ThenBy(l => Int(l, "lineNo")).ToList();
                if (lines.Count == 0) continue;
                var st = Find("stores", "storeId", storeId);
                var items = new JsonArray();
                foreach (var l in lines)
                {
                    var p = Find("products", "productId", S(l, "productId"));
                    var sorted = PsItems(docId, null).Where(i => Int(i, "lineNo") == Int(l, "lineNo")).ToList();
                    items.Add(new JsonObject
                    {
                        ["docId"] = docId, ["lineNo"] = Int(l, "lineNo"), ["productId"] = S(p, "productId"), ["productName"] = S(p, "productName"),
                        ["primaryUnit"] = S(p, "uomId"), ["quantity"] = V(l, "quantity"), ["minorQuantity"] = V(l, "minorQuantity"),
                        ["yhQuantity"] = V(l, "yhQuantity"), ["deliveryQuantity"] = sorted.Sum(i => Dec(i, "quantity")),
                        ["boxId"] = sorted.Count > 0 ? V(sorted.Last(), "boxId") : "", ["tare"] = V(p, "tare"), ["price"] = V(p, "deliveryPrice"),
                        ["packWegiht"] = V(p, "packWeight"), ["packType"] = S(p, "packType"), ["tareType"] = S(p, "tareType"),
                        ["scaleId"] = sorted.Count > 0 ? S(sorted.Last(), "scaleId") : ""
                    });
                }
                return Ok(new JsonObject
                {
                    ["docId"] = docId, ["storeId"] = storeId, ["storeName"] = Display(st), ["storeNames"] = S(st, "storeName"),
                    ["orgtype"] = S(st, "storeType"), ["storeStatus"] = S(st, "status"), ["storeBrand"] = S(st, "brand"),
                    ["factoryName"] = S(Find("factories", "factoryId", S(st, "factoryId")), "factoryName"), ["postingDate"] = S(req, "postingDate"),
                    ["geoName"] = S(st, "geoName"), ["psMode"] = S(st, "psMode"), ["items"] = items
                });
            }
        return Ok(new JsonObject());
    }

    // ---------- automatic delivery, server-side sorting state (OnLineAutoDeliveryForm) ----------

    static JsonArray UsedItems(string docId, string scaleId)
    {
        var rows = new JsonArray();
        foreach (var i in PsItems(docId, scaleId))
            rows.Add(ItemReply(i, "primaryUnit"));
        return rows;
    }

    static string MaxBox(string docId, string scaleId)
    {
        var boxes = Boxes(docId, scaleId).ToList();
        return Ok(boxes.Count == 0 ? new JsonArray() : new JsonArray(new JsonObject { ["boxId"] = boxes.Max(x => Int(x, "boxId")) }));
    }

    static string SaveItem(JsonObject b)
    {
        string docId = S(b, "docId"), scaleId = S(b, "scaleId");
        var req = Find("requisitions", "docId", docId);
        if (req == null || S(req, "status") != "OPEN") return Fail("要货单[" + docId + "]不存在或已完成");
        var p = Find("products", "productId", S(b, "productId"));
        if (p == null) return Fail("商品[" + S(b, "productId") + "]不存在");
        int lineNo = Int(b, "lineNo");
        if (lineNo == 9999)
            lineNo = Math.Max(9999, req["lines"].AsArray().Concat(PsItems(docId, null)).Max(l => Int(l, "lineNo"))) + 1;
        var old = PsItems(docId, scaleId).FirstOrDefault(i => Int(i, "lineNo") == lineNo && Int(i, "boxId") == Int(b, "boxId"));
        if (old != null) A("psItems").Remove(old);
        A("psItems").Add(Line(b, docId, scaleId, lineNo, p, ""));
        Save();
        return Ok(UsedItems(docId, scaleId));
    }

    static string WeighBox(JsonObject b)
    {
        string docId = S(b, "docId"), scaleId = S(b, "scaleId");
        int boxId = Int(b, "boxId");
        if (!PsItems(docId, scaleId).Any(i => Int(i, "boxId") == boxId)) return Fail("第" + boxId + "筐没有商品");
        foreach (var x in Boxes(docId, scaleId).Where(x => Int(x, "boxId") == boxId).ToList()) A("boxes").Remove(x);
        A("boxes").Add(new JsonObject { ["docId"] = docId, ["scaleId"] = scaleId, ["boxId"] = boxId, ["weight"] = V(b, "weight"), ["boxWeight"] = V(b, "boxWeight") });
        Save();
        return Ok(new JsonObject { ["boxId"] = boxId });
    }

    static string ClearItems(JsonObject b)
    {
        string docId = S(b, "docId"), scaleId = S(b, "scaleId");
        if (Find("requisitions", "docId", docId) == null) return Fail("要货单[" + docId + "]不存在");
        Func<JsonObject, bool> hit = S(b, "lineNo") != "" ? i => Int(i, "lineNo") == Int(b, "lineNo")
            : S(b, "boxId") != "" ? i => Int(i, "boxId") == Int(b, "boxId") : i => true;
        var gone = PsItems(docId, S(b, "lineNo") != "" ? null : scaleId).Where(hit).ToList();
        foreach (var i in gone) A("psItems").Remove(i);
        foreach (var x in Boxes(docId, scaleId).Where(x => !PsItems(docId, scaleId).Any(i => Int(i, "boxId") == Int(x, "boxId"))).ToList()) A("boxes").Remove(x);
        Save();
        return Ok(new JsonObject { ["removed"] = gone.Count });
    }

    static string RejectItem(JsonObject b)
    {
        string docId = S(b, "docId"), scaleId = S(b, "scaleId");
        var req = Find("requisitions", "docId", docId);
        var line = req?["lines"].AsArray().OfType<JsonObject>().FirstOrDefault(l => Int(l, "lineNo") == Int(b, "lineNo"));
        if (line == null || S(req, "status") != "OPEN") return Fail("要货单[" + docId + "]没有第" + S(b, "lineNo") + "行或已完成");
        foreach (var i in PsItems(docId, scaleId).Where(i => Int(i, "lineNo") == Int(b, "lineNo")).ToList()) A("psItems").Remove(i);
        var shortage = new JsonObject { ["quantity"] = 0, ["tareQuantity"] = 0, ["minorQuantity"] = V(line, "minorQuantity"), ["deliveryQuantity"] = 0,
            ["yhQuantity"] = 0, ["weight"] = 0, ["boxId"] = Int(b, "boxId") };
        A("psItems").Add(Line(shortage, docId, scaleId, Int(b, "lineNo"), Find("products", "productId", S(line, "productId")), "缺货"));
        Save();
        return Ok(UsedItems(docId, scaleId));
    }

    static string UpdateDoc(JsonObject b)
    {
        string docId = S(b, "docId"), scaleId = S(b, "scaleId");
        var req = Find("requisitions", "docId", docId);
        if (req == null) return Fail("要货单[" + docId + "]不存在");
        var items = new JsonArray(PsItems(docId, scaleId).Select(i => i.DeepClone()).ToArray());
        if (items.Count == 0) return Fail(Deliveries(docId, scaleId).Any() ? "已完成此单据" : "没有已分拣的商品");
        if (S(req, "status") != "OPEN") return Fail(S(req, "status") == "CANCELLED" ? "要货单已作废" : "已完成此单据");
        var box = new JsonArray(Boxes(docId, scaleId).Select(x => x.DeepClone()).ToArray());
        foreach (var i in PsItems(docId, scaleId).ToList()) A("psItems").Remove(i);
        foreach (var x in Boxes(docId, scaleId).ToList()) A("boxes").Remove(x);
        var rec = Record(docId, "AUTO", req, b, items, box, "", S(req, "postingDate"));
        return Ok(PrintData(rec));
    }

    // ---------- completion: submit (auto), replenish (manual), cancel, print ----------

    static string Submit(JsonObject b, string queryDocId)
    {
        var doc = b["doc"] as JsonObject;
        if (doc == null) return Fail("参数错误");
        string docId = S(doc, "docId") != "" ? S(doc, "docId") : queryDocId, scaleId = S(doc, "scaleId");
        var req = Find("requisitions", "docId", docId);
        if (req == null) return Fail("要货单[" + docId + "]不存在");
        var posted = (b["item"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
        var reqLines = req["lines"].AsArray().Select(l => Int(l, "lineNo")).ToList();
        if (posted.Any(i => reqLines.Contains(Int(i, "lineNo")) && Covered(docId, Int(i, "lineNo")))
            || (!posted.Any(i => reqLines.Contains(Int(i, "lineNo"))) && Deliveries(docId, scaleId).Any()))
            return Fail("数据库中已存在该记录");
        if (S(req, "status") != "OPEN") return Fail(S(req, "status") == "CANCELLED" ? "要货单已作废" : "已完成此单据");
        var items = Lines(posted, docId, scaleId, out string err);
        if (err != null) return Fail(err);
        var rec = Record(docId, S(doc, "orderType") != "" ? S(doc, "orderType") : "AUTO", req, doc, items, Boxes(b["box"], docId, scaleId), "", S(req, "postingDate"));
        return Ok(items.Count == 0 ? new JsonObject() : PrintData(rec));
    }

    static string Replenish(JsonObject b)
    {
        var doc = b["doc"] as JsonObject;
        if (doc == null) return Fail("参数错误");
        string docId = S(doc, "docId"), scaleId = S(doc, "scaleId");
        if (All("deliveries").Any(d => S(d, "docId") == docId)) return Fail("数据库中已存在该记录");
        if (Find("docNos", "docId", docId) == null) return Fail("配送单号[" + docId + "]不是后台分配的单号");
        var req = Find("requisitions", "docId", S(doc, "oldDocId"));
        if (req == null) return Fail("要货单[" + S(doc, "oldDocId") + "]不存在");
        if (S(req, "status") != "OPEN") return Fail(S(req, "status") == "CANCELLED" ? "要货单已作废" : "已完成此单据");
        var items = Lines((b["item"] as JsonArray ?? new JsonArray()).OfType<JsonObject>(), docId, scaleId, out string err);
        if (err != null) return Fail(err);
        if (items.Count == 0) return Fail("没有配送商品");
        req["status"] = "DONE";
        var rec = Record(docId, "MANUAL", req, doc, items, Boxes(b["box"], docId, scaleId), S(req, "docId"),
            S(doc, "postingDate") != "" ? S(doc, "postingDate") : S(req, "postingDate"));
        return Ok(PrintData(rec));
    }

    static string CancelDoc(JsonObject b)
    {
        string docId = S(b, "docId");
        var req = Find("requisitions", "docId", docId);
        if (req == null || S(req, "status") != "OPEN") return Fail("要货单[" + docId + "]不存在或已完成");
        req["status"] = "CANCELLED";
        req["cancelledBy"] = S(b, "loginName");
        req["cancelledAt"] = Now();
        foreach (var i in PsItems(docId, null).ToList()) A("psItems").Remove(i);
        foreach (var x in Boxes(docId, null).ToList()) A("boxes").Remove(x);
        Save();
        return Ok(new JsonObject());
    }

    static string Print(JsonObject b)
    {
        string docId = S(b, "docId"), scaleId = S(b, "scaleId"), factoryId = S(b, "factoryId");
        var rec = All("deliveries").LastOrDefault(d => docId != "" ? S(d, "docId") == docId && (scaleId == "" || S(d, "scaleId") == scaleId)
            : S(d, "factoryId") == factoryId && S(d, "scaleId") == scaleId);
        return rec == null ? Fail("没有找到配送记录") : Ok(PrintData(rec));
    }

    static JsonObject Record(string docId, string orderType, JsonObject req, JsonObject doc, JsonArray items, JsonArray box, string oldDocId, string postingDate)
    {
        var st = Find("stores", "storeId", S(req, "storeId"));
        var rec = new JsonObject
        {
            ["docId"] = docId, ["orderType"] = orderType, ["scaleId"] = S(doc, "scaleId"), ["scaleType"] = S(doc, "scaleType"),
            ["factoryId"] = S(st, "factoryId"), ["storeId"] = S(st, "storeId"), ["oldDocId"] = oldDocId, ["postingDate"] = postingDate,
            ["loginName"] = S(doc, "loginName"), ["createdAt"] = Now(), ["items"] = items, ["box"] = box
        };
        A("deliveries").Add(rec);
        if (req["lines"].AsArray().All(l => Covered(S(req, "docId"), Int(l, "lineNo")))) req["status"] = "DONE";
        Save();
        return rec;
    }

    static JsonObject PrintData(JsonObject rec)
    {
        var st = Find("stores", "storeId", S(rec, "storeId"));
        var f = Find("factories", "factoryId", S(rec, "factoryId"));
        var user = Find("users", "partyId", S(rec, "loginName")) ?? Find("users", "userLoginId", S(rec, "loginName"));
        var head = new JsonObject
        {
            ["docId"] = S(rec, "docId"), ["updateDate"] = S(rec, "createdAt"), ["docDate"] = S(rec, "createdAt"), ["scaleNum"] = S(rec, "scaleId"),
            ["productStoreId"] = S(f, "factoryId"), ["productStoreName"] = S(f, "factoryName"), ["productStoreIdTo"] = S(st, "storeId"),
            ["productStoreNameTo"] = S(st, "storeName"), ["postingDate"] = S(rec, "postingDate"), ["updateUser"] = S(rec, "loginName"),
            ["updateUserName"] = S(user, "name"), ["jsPartyName"] = S(f, "companyName"), ["carrierPartyName"] = S(st, "carrierParty"),
            ["psModeName"] = PsModeName(st), ["carrierPlanName"] = S(st, "carrierPlan"), ["carrierModeName"] = S(st, "carrierMode"),
            ["storeCurrency"] = S(st, "currency"), ["orderType"] = S(rec, "orderType"), ["oldDocId"] = S(rec, "oldDocId")
        };
        var items = new JsonArray();
        foreach (var i in rec["items"].AsArray().OfType<JsonObject>())
            items.Add(ItemReply(i, "primaryUom"));
        var box = new JsonArray();
        foreach (var x in rec["box"].AsArray().OfType<JsonObject>())
            box.Add(new JsonObject { ["docId"] = S(rec, "docId"), ["boxId"] = V(x, "boxId"), ["weight"] = V(x, "weight"), ["boxWeight"] = V(x, "boxWeight"), ["scaleId"] = S(x, "scaleId") });
        return new JsonObject { ["head"] = head, ["items"] = items, ["box"] = box };
    }

    // ---------- prepaid cards (PosCommons GetCardData): replies {status, jsonOut{flag "10000" = ok, msg, data}} ----------

    static string CardQuery(JsonObject b)
    {
        var c = Card(S(b, "cardId"));
        if (c == null) return CardFail("卡[" + S(b, "cardId") + "]不存在");
        var st = Find("stores", "storeId", S(c, "productStoreId"));
        return CardOk(new JsonArray(new JsonObject
        {
            ["valueCardId"] = S(c, "valueCardId"), ["extValueCardId"] = S(c, "extValueCardId"), ["cardTypeId"] = S(c, "cardTypeId"),
            ["description"] = S(c, "description"), ["name"] = S(c, "name"), ["firstName"] = S(c, "name"), ["mobileNo"] = S(c, "mobileNo"),
            ["phoneMobile"] = S(c, "mobileNo"), ["partyId"] = S(c, "partyId"), ["productStoreId"] = S(c, "productStoreId"),
            ["storeName"] = S(st, "storeName"), ["statusId"] = S(c, "statusId"), ["cashAmount"] = V(c, "cashAmount"),
            ["rebateAmount"] = V(c, "rebateAmount"), ["currency"] = S(st, "currency"), ["lastUpdatedStamp"] = S(c, "lastUpdatedStamp")
        }));
    }

    /// <summary>Top-ups (type 1, a prePaid bonus of preNumber goes to the rebate) and payments (type 2, cash first,
    /// then rebate) of every dtl line, all or none; the reply holds the last line's document.</summary>
    static string CardChange(JsonObject b)
    {
        var lines = (b["dtl"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
        if (lines.Count == 0) return CardFail("没有充值或消费明细");
        var balance = new Dictionary<JsonObject, (decimal cash, decimal rebate)>();
        var docs = new List<(JsonObject card, JsonObject doc)>();
        foreach (var l in lines)
        {
            var c = Card(S(l, "cardId"));
            if (c == null) return CardFail("卡[" + S(l, "cardId") + "]不存在");
            if (S(c, "statusId") != "1") return CardFail("卡[" + S(l, "cardId") + "]状态[" + S(c, "statusId") + "]不可用");
            decimal amount = Dec(l, "amount");
            if (amount <= 0) return CardFail("金额[" + S(l, "amount") + "]不正确");
            var (cash, rebate) = balance.TryGetValue(c, out var was) ? was : (Dec(c, "cashAmount"), Dec(c, "rebateAmount"));
            if (S(l, "type") == "1")
                balance[c] = (cash + amount, rebate + (S(l, "prePaid") == "true" ? Dec(l, "preNumber") : 0));
            else if (S(l, "type") != "2")
                return CardFail("类型[" + S(l, "type") + "]不正确");
            else if (amount > cash + rebate)
                return CardFail("卡[" + S(l, "cardId") + "]余额不足:" + (cash + rebate) + "<" + amount);
            else
                balance[c] = (Math.Max(cash - amount, 0), rebate - Math.Max(amount - cash, 0));
            docs.Add((c, new JsonObject
            {
                ["valueCardId"] = S(c, "valueCardId"), ["productStoreId"] = S(l, "productStoreId"), ["createId"] = S(l, "createId"),
                ["cashAmount"] = balance[c].cash, ["rebateAmount"] = balance[c].rebate, ["cashAmount1"] = cash, ["rebateAmount1"] = rebate,
                ["prePaid"] = S(l, "prePaid"), ["preNumber"] = S(l, "preNumber"), ["type"] = S(l, "type"), ["amount"] = amount,
                ["orderId"] = S(l, "orderId"), ["createdStamp"] = Now(), ["lastUpdatedStamp"] = Now()
            }));
        }
        foreach (var (c, doc) in docs)
        {
            int seq = Int(db, "cardDocSeq") + 1;
            db["cardDocSeq"] = seq;
            doc["docId"] = "VC" + DateTime.Now.ToString("yyyyMMdd") + seq.ToString("D4");
            A("cardDocs").Add(doc);
            c["cashAmount"] = balance[c].cash;
            c["rebateAmount"] = balance[c].rebate;
            c["lastUpdatedStamp"] = Now();
        }
        Save();
        return CardOk(docs.Last().doc.DeepClone());
    }

    static JsonObject Card(string cardId) => cardId == "" ? null : Find("valueCards", "extValueCardId", cardId) ?? Find("valueCards", "valueCardId", cardId);
    static string CardOk(JsonNode data) => new JsonObject { ["status"] = "1", ["jsonOut"] = new JsonObject { ["flag"] = "10000", ["msg"] = "success", ["data"] = data } }.ToJsonString(opts);
    static string CardFail(string msg) => new JsonObject { ["status"] = "0", ["jsonOut"] = new JsonObject { ["flag"] = "10001", ["msg"] = msg } }.ToJsonString(opts);

    /// <summary>The card calls post the form text jsonStr=JSON as it is, not URL-encoded.</summary>
    static string FormJson(string body) => body.StartsWith("jsonStr=") ? body.Substring("jsonStr=".Length) : body;

    // ---------- helpers ----------

    /// <summary>One sorted/delivered line as kept in the state, with the product's name, unit and price.</summary>
    static JsonObject Line(JsonObject b, string docId, string scaleId, int lineNo, JsonObject p, string memo) => new JsonObject
    {
        ["docId"] = docId, ["scaleId"] = scaleId, ["lineNo"] = lineNo, ["productId"] = S(p, "productId"), ["productName"] = S(p, "productName"),
        ["uomId"] = S(p, "uomId"), ["uom"] = S(p, "uom"), ["price"] = V(p, "deliveryPrice"), ["quantity"] = V(b, "quantity"),
        ["tareQuantity"] = V(b, "tareQuantity"), ["minorQuantity"] = V(b, "minorQuantity"), ["deliveryQuantity"] = V(b, "deliveryQuantity"),
        ["yhQuantity"] = V(b, "yhQuantity"), ["weight"] = V(b, "weight"), ["boxId"] = V(b, "boxId"),
        ["syncDate"] = S(b, "syncDate") != "" ? S(b, "syncDate") : Now(), ["memo"] = memo != "" ? memo : Dec(b, "quantity") == 0 ? "缺货" : ""
    };

    static JsonArray Lines(IEnumerable<JsonObject> posted, string docId, string scaleId, out string err)
    {
        err = null;
        var rows = new JsonArray();
        foreach (var i in posted)
        {
            var p = Find("products", "productId", S(i, "productId"));
            if (p == null) { err = "商品[" + S(i, "productId") + "]不存在"; return rows; }
            rows.Add(Line(i, docId, S(i, "scaleId") != "" ? S(i, "scaleId") : scaleId, Int(i, "lineNo"), p, ""));
        }
        return rows;
    }

    static JsonArray Boxes(JsonNode posted, string docId, string scaleId) => new JsonArray((posted as JsonArray ?? new JsonArray()).OfType<JsonObject>()
        .Select(x => (JsonNode)new JsonObject { ["docId"] = docId, ["scaleId"] = S(x, "scaleId") != "" ? S(x, "scaleId") : scaleId, ["boxId"] = V(x, "boxId"), ["weight"] = V(x, "weight"), ["boxWeight"] = V(x, "boxWeight") }).ToArray());

    static JsonObject ItemReply(JsonObject i, string unitKey) => new JsonObject
    {
        ["docId"] = S(i, "docId"), ["lineNo"] = V(i, "lineNo"), ["productId"] = S(i, "productId"), ["productName"] = S(i, "productName"),
        [unitKey] = unitKey == "primaryUom" ? S(i, "uom") : S(i, "uomId"), ["price"] = V(i, "price"), ["quantity"] = V(i, "quantity"),
        ["tareQuantity"] = V(i, "tareQuantity"), ["minorQuantity"] = V(i, "minorQuantity"), ["deliveryQuantity"] = V(i, "deliveryQuantity"),
        ["yhQuantity"] = V(i, "yhQuantity"), ["weight"] = V(i, "weight"), ["boxId"] = V(i, "boxId"), ["scaleId"] = S(i, "scaleId"),
        ["syncDate"] = S(i, "syncDate"), ["memo"] = S(i, "memo")
    };

    static bool Covered(string docId, int lineNo) => All("deliveries").Any(d => S(d, "docId") == docId && d["items"].AsArray().Any(i => Int(i, "lineNo") == lineNo));
    static IEnumerable<JsonObject> Deliveries(string docId, string scaleId) => All("deliveries").Where(d => S(d, "docId") == docId && S(d, "scaleId") == scaleId);
    static IEnumerable<JsonObject> PsItems(string docId, string scaleId) => All("psItems").Where(i => S(i, "docId") == docId && (scaleId == null || S(i, "scaleId") == scaleId));
    static IEnumerable<JsonObject> Boxes(string docId, string scaleId) => All("boxes").Where(x => S(x, "docId") == docId && (scaleId == null || S(x, "scaleId") == scaleId));
    static string Display(JsonObject st) => S(st, "storeName") + "(" + S(st, "storeType") + "," + S(st, "status") + "," + S(st, "brand") + ")";
    static string PsModeName(JsonObject st) => S(st, "psMode").Contains('-') ? S(st, "psMode").Split('-')[1] : S(st, "psMode");
    static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

    static JsonArray A(string name) => db[name] as JsonArray ?? (JsonArray)(db[name] = new JsonArray());
    static IEnumerable<JsonObject> All(string name) => A(name).OfType<JsonObject>();
    static JsonObject Find(string name, string key, string value) => All(name).FirstOrDefault(o => S(o, key) == value);
    static string S(JsonNode n, string k) => (n as JsonObject)?[k]?.ToString() ?? "";
    static JsonNode V(JsonNode n, string k) => (n as JsonObject)?[k]?.DeepClone() ?? JsonValue.Create("");
    static decimal Dec(JsonNode n, string k) => decimal.TryParse(S(n, k), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d) ? d : 0;
    static int Int(JsonNode n, string k) => (int)Dec(n, k);

    /// <summary>The screens build JSON by concatenation, so an empty number comes as "key":, which is read as null.</summary>
    static JsonObject Body(string body)
    {
        try { return JsonNode.Parse(Regex.Replace(body, @":\s*(?=[,}\]])", ":null")) as JsonObject ?? new JsonObject(); }
        catch (JsonException) { return new JsonObject(); }
    }

    static string Ok(JsonNode data) => new JsonObject { ["code"] = "0", ["msg"] = "success", ["data"] = data }.ToJsonString(opts);
    static string Fail(string msg) => new JsonObject { ["code"] = "500", ["msg"] = msg }.ToJsonString(opts);
    static void Save() => File.WriteAllText(outPath, db.ToJsonString(new JsonSerializerOptions(opts) { WriteIndented = true }));
}
