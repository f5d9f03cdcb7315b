// Stand-in for the maker's native ROM library (Rom.Api): mesh configuration, mesh data, regions,
// supports and exterior meshes, saved in the stand-in's own text format (README.md beside this file).
#include <algorithm>
#include <map>
#include <set>

#include "RomApi.h"

using namespace rom;

namespace {

struct NodeDataCfg : Obj {
    uint32_t count = 0;
    int32_t dim = 3;
};

// Configuration of edge, face, standard element, polygon and polyhedron data.
struct TableCfg : Obj {
    uint32_t count = 0, conn = 0, f2e = 0;
};

struct UserElementDataCfg : Obj {
    std::unique_ptr<TableCfg> polygon, polyhedron;
};

struct ElementDataCfg : Obj {
    std::unique_ptr<TableCfg> std;
    std::unique_ptr<UserElementDataCfg> user;
};

struct RegionCfg : Obj {
    std::string caption;
    std::vector<std::unique_ptr<SupportCfg>> supports;
    Container supportsC;
    RegionCfg() { bindItems(supportsC, supports); }
};

template <class T> T& getOrCreate(std::unique_ptr<T>& p) {
    if (!p) p = std::make_unique<T>();
    return *p;
}

void writeTableCfg(std::ostream& os, const char* name, const TableCfg* c) {
    os << name << ' ' << (c ? 1 : 0) << ' ' << (c ? c->count : 0) << ' ' << (c ? c->conn : 0) << ' ' << (c ? c->f2e : 0) << '\n';
}

void readTableCfg(Reader& r, const char* name, std::unique_ptr<TableCfg>& c) {
    r.expect(name);
    bool present = r.num<int>();
    uint32_t count = r.num<uint32_t>(), conn = r.num<uint32_t>(), f2e = r.num<uint32_t>();
    if (!present) { c.reset(); return; }
    getOrCreate(c).count = count;
    c->conn = conn;
    c->f2e = f2e;
}

struct MeshDataCfg : Obj, Persistable {
    std::string unit;
    int32_t state = 1;  // RawData: connectivity holds node ids
    NodeDataCfg node;
    std::unique_ptr<TableCfg> edge = std::make_unique<TableCfg>(), face = std::make_unique<TableCfg>();
    ElementDataCfg elem;
    std::vector<std::unique_ptr<RegionCfg>> regions;
    Container regionsC, supportsC;

    MeshDataCfg() {
        bindItems(regionsC, regions);
        supportsC.items = [this] {
            std::vector<Obj*> r;
            for (auto s : allSupports()) r.push_back(s);
            return r;
        };
    }
    std::vector<SupportCfg*> allSupports() const {
        std::vector<SupportCfg*> r;
        for (auto& reg : regions)
            for (auto& s : reg->supports) r.push_back(s.get());
        return r;
    }
    void check() const override {
        if (node.dim < 1 || node.dim > 3) fail("Node dimension must be between 1 and 3, not " + std::to_string(node.dim) + ".");
        for (auto s : allSupports()) s->check();
    }
    void write(std::ostream& os) const override {
        os << "rommeshcfg ";
        q(os, unit) << state << '\n' << "node " << node.count << ' ' << node.dim << '\n';
        writeTableCfg(os, "edge", edge.get());
        writeTableCfg(os, "face", face.get());
        writeTableCfg(os, "std", elem.std.get());
        os << "user " << (elem.user ? 1 : 0) << '\n';
        writeTableCfg(os, "polygon", elem.user ? elem.user->polygon.get() : nullptr);
        writeTableCfg(os, "polyhedron", elem.user ? elem.user->polyhedron.get() : nullptr);
        os << "regions " << regions.size() << '\n';
        for (auto& reg : regions) {
            os << "region ";
            q(q(os, reg->solverId), reg->caption) << reg->supports.size() << '\n';
            for (auto& s : reg->supports) q(os << "support ", s->solverId) << s->type << ' ' << s->count << '\n';
        }
    }
    void read(std::istream& is, const std::string&) override {
        Reader r(is);
        r.expect("rommeshcfg");
        unit = r.str();
        state = r.num<int32_t>();
        r.expect("node");
        node.count = r.num<uint32_t>();
        node.dim = r.num<int32_t>();
        readTableCfg(r, "edge", edge);
        readTableCfg(r, "face", face);
        getOrCreate(edge);
        getOrCreate(face);
        readTableCfg(r, "std", elem.std);
        r.expect("user");
        if (!r.num<int>()) elem.user.reset();
        else getOrCreate(elem.user);
        std::unique_ptr<TableCfg> polygon, polyhedron;
        readTableCfg(r, "polygon", elem.user ? elem.user->polygon : polygon);
        readTableCfg(r, "polyhedron", elem.user ? elem.user->polyhedron : polyhedron);
        r.expect("regions");
        regions.clear();
        for (size_t i = r.num<size_t>(); i > 0; i--) {
            r.expect("region");
            auto reg = std::make_unique<RegionCfg>();
            reg->solverId = r.str();
            reg->caption = r.str();
            for (size_t j = r.num<size_t>(); j > 0; j--) {
                r.expect("support");
                auto s = std::make_unique<SupportCfg>();
                s->solverId = r.str();
                s->type = r.num<int32_t>();
                s->count = r.num<uint32_t>();
                reg->supports.push_back(std::move(s));
            }
            regions.push_back(std::move(reg));
        }
    }
    void copyFrom(const MeshDataCfg& other) {
        std::istringstream is(text(other));
        read(is, "");
    }
};

struct NodeData : Obj {
    NodeDataCfg* cfg = nullptr;
    Table<int32_t> ids;
    Table<double> coords;
};

// Edge, face, standard element, polygon and polyhedron data.
struct TableData : Obj {
    TableCfg* cfg = nullptr;
    Table<int32_t> ids, types, conn, f2e;
    void init(TableCfg* c) {
        cfg = c;
        ids.size(c->count);
        types.size(c->count);
        conn.size(c->conn);
        f2e.size(c->f2e);
    }
};

struct UserElementData : Obj {
    UserElementDataCfg* cfg = nullptr;
    std::unique_ptr<TableData> polygon, polyhedron;
};

struct ElementData : Obj {
    ElementDataCfg* cfg = nullptr;
    std::unique_ptr<TableData> std;
    std::unique_ptr<UserElementData> user;
};

void initTable(std::unique_ptr<TableData>& d, TableCfg* c) {
    if (!c) { d.reset(); return; }
    getOrCreate(d).init(c);
}

// Nodes, edges, faces and elements of a mesh, of a region or of an exterior mesh.
struct Body : Obj {
    MeshDataCfg cfg;
    NodeData node;
    TableData edge, face;
    ElementData elem;
    std::unique_ptr<Body> exterior;

    void init() {
        node.cfg = &cfg.node;
        node.ids.size(cfg.node.count);
        node.coords.size(size_t(cfg.node.count) * cfg.node.dim);
        edge.init(cfg.edge.get());
        face.init(cfg.face.get());
        elem.cfg = &cfg.elem;
        initTable(elem.std, cfg.elem.std.get());
        if (!cfg.elem.user) { elem.user.reset(); return; }
        getOrCreate(elem.user).cfg = cfg.elem.user.get();
        initTable(elem.user->polygon, cfg.elem.user->polygon.get());
        initTable(elem.user->polyhedron, cfg.elem.user->polyhedron.get());
    }
    TableData* polygons() const { return elem.user ? elem.user->polygon.get() : nullptr; }
    TableData* polyhedra() const { return elem.user ? elem.user->polyhedron.get() : nullptr; }
    std::vector<TableData*> tables() const {
        std::vector<TableData*> t{const_cast<TableData*>(&edge), const_cast<TableData*>(&face), elem.std.get(), polygons(), polyhedra()};
        t.erase(std::remove(t.begin(), t.end(), nullptr), t.end());
        return t;
    }
    void write(std::ostream& os) const {
        cfg.write(os);
        writeTable(os, node.ids);
        writeTable(os, node.coords);
        for (auto t : tables()) {
            writeTable(os, t->ids);
            writeTable(os, t->types);
            writeTable(os, t->conn);
            writeTable(os, t->f2e);
        }
        os << "exterior " << (exterior ? 1 : 0) << '\n';
        if (exterior) exterior->write(os);
    }
    void read(Reader& r) {
        cfg.read(r.is, "");
        init();
        readTable(r, node.ids);
        readTable(r, node.coords);
        for (auto t : tables()) {
            readTable(r, t->ids);
            readTable(r, t->types);
            readTable(r, t->conn);
            readTable(r, t->f2e);
        }
        r.expect("exterior");
        exterior.reset();
        if (r.num<int>()) getOrCreate(exterior).read(r);
    }
};

template <class T> void copyTable(Table<T>& dst, const Table<T>& src) {
    if (dst.n != src.n) fail("The file does not hold the same mesh sizes as the mesh it is read into.");
    for (size_t i = 0; i < src.n; i++) dst[i] = src[i];
}

void copyBody(Body& dst, Body& src) {
    copyTable(dst.node.ids, src.node.ids);
    copyTable(dst.node.coords, src.node.coords);
    auto dt = dst.tables(), st = src.tables();
    if (dt.size() != st.size()) fail("The file does not hold the same kinds of mesh data as the mesh it is read into.");
    for (size_t i = 0; i < dt.size(); i++) {
        copyTable(dt[i]->ids, st[i]->ids);
        copyTable(dt[i]->types, st[i]->types);
        copyTable(dt[i]->conn, st[i]->conn);
        copyTable(dt[i]->f2e, st[i]->f2e);
    }
    if (dst.exterior && src.exterior) copyBody(*dst.exterior, *src.exterior);
    else if (!dst.exterior) dst.exterior = std::move(src.exterior);
}

// Element topology: node counts by ElementType, and the corner faces of the solid elements.
const int NODE_COUNT[] = {1, 2, 3, 3, 4, 3, 6, 4, 8, 4, 10, 8, 20, 6, 15, 5, 13};
const std::vector<std::vector<int>> TET = {{0, 2, 1}, {0, 1, 3}, {1, 2, 3}, {2, 0, 3}};
const std::vector<std::vector<int>> HEX = {{0, 3, 2, 1}, {4, 5, 6, 7}, {0, 1, 5, 4}, {1, 2, 6, 5}, {2, 3, 7, 6}, {3, 0, 4, 7}};
const std::vector<std::vector<int>> WEDGE = {{0, 2, 1}, {3, 4, 5}, {0, 1, 4, 3}, {1, 2, 5, 4}, {2, 0, 3, 5}};
const std::vector<std::vector<int>> PYRAMID = {{0, 3, 2, 1}, {0, 1, 4}, {1, 2, 4}, {2, 3, 4}, {3, 0, 4}};

int nodeCount(int32_t type) {
    if (type < 0 || type > 16) fail("Element type " + std::to_string(type) + " is not a standard element type.");
    return NODE_COUNT[type];
}

// One element of a body: its table, index, id, connectivity offset and length.
struct ElemRef {
    TableData* table;
    int kind;  // 0 standard, 1 polygon, 2 polyhedron
    size_t index, offset, length;
    int32_t id() const { return table->ids[index]; }
    std::vector<int32_t> conn() const { return std::vector<int32_t>(table->conn.d() + offset, table->conn.d() + offset + length); }
};

std::vector<ElemRef> elements(const Body& b) {
    std::vector<ElemRef> r;
    TableData* kinds[] = {b.elem.std.get(), b.polygons(), b.polyhedra()};
    for (int kind = 0; kind < 3; kind++) {
        TableData* t = kinds[kind];
        if (!t) continue;
        size_t off = 0;
        for (size_t i = 0; i < t->ids.n; i++) {
            size_t len;
            if (kind == 0) len = nodeCount(t->types[i]);
            else if (kind == 1) len = t->conn[off] + 1;
            else {
                len = 1;
                for (int f = t->conn[off]; f > 0; f--) len += t->conn[off + len] + 1;
            }
            if (off + len > t->conn.n) fail("Element connectivity runs past its table.");
            r.push_back({t, kind, i, off, len});
            off += len;
        }
    }
    return r;
}

std::vector<int32_t> nodesOf(const ElemRef& e) {
    auto c = e.conn();
    if (e.kind == 0) return c;
    if (e.kind == 1) return std::vector<int32_t>(c.begin() + 1, c.end());
    std::vector<int32_t> r;
    for (size_t i = 1; i < c.size(); i += c[i] + 1)
        for (int j = 1; j <= c[i]; j++)
            if (std::find(r.begin(), r.end(), c[i + j]) == r.end()) r.push_back(c[i + j]);
    return r;
}

// Faces an element offers to the exterior mesh: the faces of a solid, or a surface element itself.
std::vector<std::vector<int32_t>> facesOf(const ElemRef& e) {
    auto c = e.conn();
    std::vector<std::vector<int32_t>> faces;
    if (e.kind == 1) faces.push_back(nodesOf(e));
    if (e.kind == 2)
        for (size_t i = 1; i < c.size(); i += c[i] + 1) faces.emplace_back(c.begin() + i + 1, c.begin() + i + 1 + c[i]);
    if (e.kind != 0) return faces;
    int32_t type = e.table->types[e.index];
    const std::vector<std::vector<int>>* corners = nullptr;
    if (type == 9 || type == 10) corners = &TET;
    if (type == 11 || type == 12) corners = &HEX;
    if (type == 13 || type == 14) corners = &WEDGE;
    if (type == 15 || type == 16) corners = &PYRAMID;
    if (type >= 5 && type <= 8) faces.push_back(c);
    if (corners)
        for (auto& f : *corners) {
            faces.emplace_back();
            for (int k : f) faces.back().push_back(c[k]);
        }
    return faces;
}

void appendTable(TableData& t, std::vector<int32_t>& ids, std::vector<int32_t>& types, std::vector<int32_t>& conn) {
    t.cfg->count = ids.size();
    t.cfg->conn = conn.size();
    t.init(t.cfg);
    std::copy(ids.begin(), ids.end(), t.ids.d());
    std::copy(types.begin(), types.end(), t.types.d());
    std::copy(conn.begin(), conn.end(), t.conn.d());
}

// Keeps, from the source body, the nodes that the given node ids use, in the source order.
void keepNodes(Body& dst, const Body& src, const std::set<int32_t>& used) {
    std::vector<size_t> kept;
    for (size_t i = 0; i < src.node.ids.n; i++)
        if (used.count(src.node.ids[i])) kept.push_back(i);
    int dim = src.cfg.node.dim;
    dst.cfg.node.dim = dim;
    dst.cfg.node.count = kept.size();
    dst.node.cfg = &dst.cfg.node;
    dst.node.ids.size(kept.size());
    dst.node.coords.size(kept.size() * dim);
    for (size_t k = 0; k < kept.size(); k++) {
        dst.node.ids[k] = src.node.ids[kept[k]];
        for (int j = 0; j < dim; j++) dst.node.coords[k * dim + j] = src.node.coords[kept[k] * dim + j];
    }
}

std::unique_ptr<Body> skinOf(const Body& mesh, const std::vector<ElemRef>& elems) {
    std::map<std::vector<int32_t>, int> counts;
    std::vector<std::pair<std::vector<int32_t>, int32_t>> found;
    for (auto& e : elems)
        for (auto& f : facesOf(e)) {
            auto key = f;
            std::sort(key.begin(), key.end());
            counts[key]++;
            found.emplace_back(f, e.id());
        }
    auto skin = std::make_unique<Body>();
    skin->cfg.unit = mesh.cfg.unit;
    auto& sc = skin->cfg;
    getOrCreate(sc.elem.std);
    getOrCreate(getOrCreate(sc.elem.user).polygon);
    std::vector<int32_t> faceIds, none, faceConn, f2e, stdIds, stdTypes, stdConn, polyIds, polyConn;
    std::set<int32_t> used;
    for (auto& [f, source] : found) {
        auto key = f;
        std::sort(key.begin(), key.end());
        if (counts[key] != 1) continue;
        int32_t id = faceIds.size() + 1;
        faceIds.push_back(id);
        faceConn.push_back(f.size());
        faceConn.insert(faceConn.end(), f.begin(), f.end());
        f2e.push_back(source);
        used.insert(f.begin(), f.end());
        if (f.size() == 3 || f.size() == 4) {
            stdIds.push_back(id);
            stdTypes.push_back(f.size() == 3 ? 5 : 7);
            stdConn.insert(stdConn.end(), f.begin(), f.end());
        } else {
            polyIds.push_back(id);
            polyConn.push_back(f.size());
            polyConn.insert(polyConn.end(), f.begin(), f.end());
        }
    }
    skin->init();
    keepNodes(*skin, mesh, used);
    appendTable(skin->face, faceIds, none, faceConn);
    sc.face->f2e = f2e.size();
    skin->face.f2e.size(f2e.size());
    std::copy(f2e.begin(), f2e.end(), skin->face.f2e.d());
    appendTable(*skin->elem.std, stdIds, stdTypes, stdConn);
    appendTable(*skin->polygons(), polyIds, none, polyConn);
    return skin;
}

// The region's own data: its elements, the nodes they use, and the edges and faces lying in those nodes.
std::unique_ptr<Body> regionOf(const Body& mesh, const std::vector<ElemRef>& elems) {
    auto reg = std::make_unique<Body>();
    auto& rc = reg->cfg;
    rc.unit = mesh.cfg.unit;
    if (mesh.elem.std) getOrCreate(rc.elem.std);
    if (mesh.polygons()) getOrCreate(getOrCreate(rc.elem.user).polygon);
    if (mesh.polyhedra()) getOrCreate(getOrCreate(rc.elem.user).polyhedron);
    reg->init();
    std::set<int32_t> used;
    std::map<TableData*, TableData*> target = {{mesh.elem.std.get(), reg->elem.std.get()},
                                               {mesh.polygons(), reg->polygons()},
                                               {mesh.polyhedra(), reg->polyhedra()}};
    std::map<TableData*, std::vector<int32_t>> ids, types, conn;
    for (auto& e : elems) {
        auto n = nodesOf(e);
        used.insert(n.begin(), n.end());
        ids[e.table].push_back(e.id());
        types[e.table].push_back(e.table->types[e.index]);
        auto c = e.conn();
        conn[e.table].insert(conn[e.table].end(), c.begin(), c.end());
    }
    for (auto& [src, dst] : target)
        if (src) appendTable(*dst, ids[src], types[src], conn[src]);
    keepNodes(*reg, mesh, used);
    // Edges (2 node ids each) and faces ([n, ids]) whose nodes all lie in the region.
    const TableData* srcs[] = {&mesh.edge, &mesh.face};
    TableData* dsts[] = {&reg->edge, &reg->face};
    for (int k = 0; k < 2; k++) {
        std::vector<int32_t> keptIds, none, keptConn;
        for (size_t i = 0, off = 0; i < srcs[k]->ids.n; i++) {
            size_t start = k == 0 ? off : off + 1, len = k == 0 ? 2 : srcs[k]->conn[off];
            bool inside = true;
            for (size_t j = 0; j < len; j++) inside = inside && used.count(srcs[k]->conn[start + j]);
            if (inside) {
                keptIds.push_back(srcs[k]->ids[i]);
                keptConn.insert(keptConn.end(), srcs[k]->conn.d() + off, srcs[k]->conn.d() + start + len);
            }
            off = start + len;
        }
        appendTable(*dsts[k], keptIds, none, keptConn);
    }
    return reg;
}

struct MeshData : Body, Persistable {
    bool initialized = false;
    std::vector<std::unique_ptr<SupportData>> supports;
    std::vector<std::unique_ptr<Body>> regions, replaced;
    Container supportsC, regionsC;

    MeshData() {
        bindItems(supportsC, supports);
        bindItems(regionsC, regions);
    }
    void makeSupports() {
        initialized = true;
        supports.clear();
        for (auto s : cfg.allSupports()) {
            supports.push_back(std::make_unique<SupportData>());
            supports.back()->cfg = s;
            supports.back()->entities.size(s->count);
        }
    }
    void buildExterior() {
        auto all = elements(*this);
        std::map<int32_t, ElemRef> byId;
        for (auto& e : all) byId.emplace(e.id(), e);
        if (exterior) replaced.push_back(std::move(exterior));
        for (auto& r : regions) replaced.push_back(std::move(r));
        regions.clear();
        exterior = skinOf(*this, all);
        for (auto& regCfg : cfg.regions) {
            std::vector<ElemRef> elems = all;
            for (auto& s : supports) {
                auto owner = std::find_if(regCfg->supports.begin(), regCfg->supports.end(),
                                          [&](auto& c) { return c.get() == s->cfg; });
                if (owner == regCfg->supports.end() || s->cfg->type != 2) continue;
                elems.clear();
                for (size_t i = 0; i < s->entities.n; i++) {
                    auto e = byId.find(s->entities[i]);
                    if (e == byId.end()) fail("Element " + std::to_string(s->entities[i]) + " of support '" + s->cfg->solverId + "' is not in the mesh.");
                    elems.push_back(e->second);
                }
            }
            auto reg = regionOf(*this, elems);
            reg->solverId = regCfg->solverId;
            reg->exterior = skinOf(*this, elems);
            regions.push_back(std::move(reg));
        }
    }
    void write(std::ostream& os) const override {
        os << "rommesh\n";
        Body::write(os);
        for (auto& s : supports) writeTable(os, s->entities);
        os << "regions " << regions.size() << '\n';
        for (auto& r : regions) {
            q(os, r->solverId) << '\n';
            r->write(os);
        }
    }
    void read(std::istream& is, const std::string&) override {
        if (!initialized) {
            load(is);
            return;
        }
        MeshData tmp;
        tmp.load(is);
        copyBody(*this, tmp);
        if (supports.size() != tmp.supports.size()) fail("The file does not hold the same supports as the mesh it is read into.");
        for (size_t i = 0; i < supports.size(); i++) copyTable(supports[i]->entities, tmp.supports[i]->entities);
        if (regions.size() == tmp.regions.size())
            for (size_t i = 0; i < regions.size(); i++) copyBody(*regions[i], *tmp.regions[i]);
        else regions = std::move(tmp.regions);
    }
    void load(std::istream& is) {
        Reader r(is);
        r.expect("rommesh");
        Body::read(r);
        makeSupports();
        for (auto& s : supports) readTable(r, s->entities);
        r.expect("regions");
        regions.clear();
        for (size_t i = r.num<size_t>(); i > 0; i--) {
            auto reg = std::make_unique<Body>();
            reg->solverId = r.str();
            reg->read(r);
            regions.push_back(std::move(reg));
        }
    }
};

template <class T> void* member(void** u, T& child) { *u = handle(&child); return nullptr; }

}  // namespace

// Factory
API void* RomFactoryCreateMeshDataCfg(void** u) { return guard([&] { *u = handle(new MeshDataCfg()); }); }
API void* RomFactoryCreateMeshData(void** u) { return guard([&] { *u = handle(new MeshData()); }); }

// Mesh configuration
API void* RomMeshDataCfgAddRegion(void* h, void** u) {
    return guard([&] {
        auto& c = as<MeshDataCfg>(h);
        c.regions.push_back(std::make_unique<RegionCfg>());
        *u = handle(c.regions.back().get());
    });
}
API void* RomMeshDataCfgConfigureNodeData(void* h, void** u) { return guard([&] { *u = handle(&as<MeshDataCfg>(h).node); }); }
API void* RomMeshDataCfgConfigureEdgeData(void* h, void** u) { return guard([&] { *u = handle(as<MeshDataCfg>(h).edge.get()); }); }
API void* RomMeshDataCfgConfigureFaceData(void* h, void** u) { return guard([&] { *u = handle(as<MeshDataCfg>(h).face.get()); }); }
API void* RomMeshDataCfgConfigureElementData(void* h, void** u) { return guard([&] { *u = handle(&as<MeshDataCfg>(h).elem); }); }
API void* RomMeshDataCfgGetRegionCfgs(void* h, void** c) { return guard([&] { *c = handle(&as<MeshDataCfg>(h).regionsC); }); }
API void* RomMeshDataCfgGetSupportCfgs(void* h, void** c) { return guard([&] { *c = handle(&as<MeshDataCfg>(h).supportsC); }); }
API void* RomMeshDataCfgGetSupportCfg(void* h, const char* id, void** s) {
    return guard([&] {
        *s = nullptr;
        for (auto c : as<MeshDataCfg>(h).allSupports())
            if (c->solverId == id) *s = handle(c);
        if (!*s) fail(std::string("No support '") + id + "' in the mesh configuration.");
    });
}
API const char* RomMeshDataCfgGetUnit(void* h) { return as<MeshDataCfg>(h).unit.c_str(); }
API void* RomMeshDataCfgSetUnit(void* h, const char* unit) { return guard([&] { as<MeshDataCfg>(h).unit = unit; }); }
API void* RomMeshDataCfgGetMeshState(void* h, int32_t* state) { return guard([&] { *state = as<MeshDataCfg>(h).state; }); }

API void* RomNodeDataCfgGetCount(void* h, uint32_t* v) { return guard([&] { *v = as<NodeDataCfg>(h).count; }); }
API void* RomNodeDataCfgSetCount(void* h, uint32_t v) { return guard([&] { as<NodeDataCfg>(h).count = v; }); }
API void* RomNodeDataCfgGetDimension(void* h, int32_t* v) { return guard([&] { *v = as<NodeDataCfg>(h).dim; }); }
API void* RomNodeDataCfgSetDimension(void* h, int32_t v) { return guard([&] { as<NodeDataCfg>(h).dim = v; }); }
API void* RomNodeDataCfgGetCoordinateTableSize(void* h, uint32_t* v) {
    return guard([&] { auto& c = as<NodeDataCfg>(h); *v = c.count * static_cast<uint32_t>(std::max(c.dim, 0)); });
}

#define TABLE_CFG(PREFIX)                                                                                                     \
    API void* PREFIX##GetCount(void* h, uint32_t* v) { return guard([&] { *v = as<TableCfg>(h).count; }); }                  \
    API void* PREFIX##SetCount(void* h, uint32_t v) { return guard([&] { as<TableCfg>(h).count = v; }); }                    \
    API void* PREFIX##GetConnectivityTableSize(void* h, uint32_t* v) { return guard([&] { *v = as<TableCfg>(h).conn; }); }   \
    API void* PREFIX##SetConnectivityTableSize(void* h, uint32_t v) { return guard([&] { as<TableCfg>(h).conn = v; }); }
TABLE_CFG(RomEdgeDataCfg)
TABLE_CFG(RomFaceDataCfg)
TABLE_CFG(RomStdElementDataCfg)
TABLE_CFG(RomPolygonDataCfg)
TABLE_CFG(RomPolyhedronDataCfg)
API void* RomFaceDataCfgGetConnectFaceToElementTableSize(void* h, uint32_t* v) { return guard([&] { *v = as<TableCfg>(h).f2e; }); }

API void* RomElementDataCfgConfigureStdElementData(void* h, void** u) { return guard([&] { *u = handle(&getOrCreate(as<ElementDataCfg>(h).std)); }); }
API void* RomElementDataCfgConfigureUserElementData(void* h, void** u) { return guard([&] { *u = handle(&getOrCreate(as<ElementDataCfg>(h).user)); }); }
API int32_t RomElementDataCfgTryGetStdElementDataCfg(void* h, void** c) { *c = handle(as<ElementDataCfg>(h).std.get()); return *c != nullptr; }
API int32_t RomElementDataCfgTryGetUserElementDataCfg(void* h, void** c) { *c = handle(as<ElementDataCfg>(h).user.get()); return *c != nullptr; }
API void* RomUserElementDataCfgConfigurePolygonData(void* h, void** u) { return guard([&] { *u = handle(&getOrCreate(as<UserElementDataCfg>(h).polygon)); }); }
API void* RomUserElementDataCfgConfigurePolyhedronData(void* h, void** u) { return guard([&] { *u = handle(&getOrCreate(as<UserElementDataCfg>(h).polyhedron)); }); }
API int32_t RomUserElementDataCfgTryGetPolygonDataCfg(void* h, void** c) { *c = handle(as<UserElementDataCfg>(h).polygon.get()); return *c != nullptr; }
API int32_t RomUserElementDataCfgTryGetPolyhedronDataCfg(void* h, void** c) { *c = handle(as<UserElementDataCfg>(h).polyhedron.get()); return *c != nullptr; }

API void* RomSupportCfgGetEntityCount(void* h, uint32_t* v) { return guard([&] { *v = as<SupportCfg>(h).count; }); }
API void* RomSupportCfgSetEntityCount(void* h, uint32_t v) { return guard([&] { as<SupportCfg>(h).count = v; }); }
API void* RomSupportCfgGetEntitiesType(void* h, int32_t* v) { return guard([&] { *v = as<SupportCfg>(h).type; }); }
API void* RomSupportCfgSetEntitiesType(void* h, int32_t v) { return guard([&] { as<SupportCfg>(h).type = v; }); }

API void* RomRegionCfgAddSupport(void* h, void** u) {
    return guard([&] {
        auto& r = as<RegionCfg>(h);
        r.supports.push_back(std::make_unique<SupportCfg>());
        *u = handle(r.supports.back().get());
    });
}
API const char* RomRegionCfgGetCaption(void* h) { return as<RegionCfg>(h).caption.c_str(); }
API void* RomRegionCfgSetCaption(void* h, const char* s) { return guard([&] { as<RegionCfg>(h).caption = s; }); }
API void* RomRegionCfgGetSupportCfgs(void* h, void** c) { return guard([&] { *c = handle(&as<RegionCfg>(h).supportsC); }); }

// Mesh data
API void* RomMeshDataInitialize(void* h, void* cfg) {
    return guard([&] {
        auto& m = as<MeshData>(h);
        m.cfg.copyFrom(as<MeshDataCfg>(cfg));
        m.init();
        m.makeSupports();
    });
}
API void* RomMeshDataInitializeFromFile(void* h, const char* path) {
    return guard([&] {
        auto in = openIn(path);
        as<MeshData>(h).load(in);
    });
}
API void* RomMeshDataGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(&as<MeshData>(h).cfg); }); }
API void* RomMeshDataGetSupportDatas(void* h, void** c) { return guard([&] { *c = handle(&as<MeshData>(h).supportsC); }); }
API void* RomMeshDataGetRegionDatas(void* h, void** c) { return guard([&] { *c = handle(&as<MeshData>(h).regionsC); }); }
API void* RomMeshDataBuildExteriorMesh(void* h) { return guard([&] { as<MeshData>(h).buildExterior(); }); }
API void* RomMeshDataHasExteriorMesh(void* h, int32_t* v) { return guard([&] { *v = as<Body>(h).exterior != nullptr; }); }
API void* RomRegionDataHasExteriorMesh(void* h, int32_t* v) { return guard([&] { *v = as<Body>(h).exterior != nullptr; }); }
API const char* RomRegionDataGetSolverId(void* h) { return as<Body>(h).solverId.c_str(); }

#define BODY_MEMBERS(PREFIX)                                                                                                  \
    API void* PREFIX##GetMutableNodeData(void* h, void** u) { return guard([&] { *u = handle(&as<Body>(h).node); }); }       \
    API void* PREFIX##GetMutableEdgeData(void* h, void** u) { return guard([&] { *u = handle(&as<Body>(h).edge); }); }       \
    API void* PREFIX##GetMutableFaceData(void* h, void** u) { return guard([&] { *u = handle(&as<Body>(h).face); }); }       \
    API void* PREFIX##GetMutableElementData(void* h, void** u) { return guard([&] { *u = handle(&as<Body>(h).elem); }); }    \
    API void* PREFIX##GetMutableExteriorMesh(void* h, void** u) {                                                           \
        return guard([&] {                                                                                                   \
            *u = handle(as<Body>(h).exterior.get());                                                                         \
            if (!*u) fail("The mesh has no exterior mesh.");                                                                 \
        });                                                                                                                  \
    }
BODY_MEMBERS(RomMeshData)
BODY_MEMBERS(RomRegionData)

API void* RomNodeDataGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(as<NodeData>(h).cfg); }); }
API void* RomNodeDataSetIds(void* h, void* p) { return guard([&] { as<NodeData>(h).ids.set(p); }); }
API void* RomNodeDataSetCoordinateTable(void* h, void* p) { return guard([&] { as<NodeData>(h).coords.set(p); }); }

#define TABLE_DATA(PREFIX)                                                                                                    \
    API void* PREFIX##GetConfiguration(void* h, void** c) { return guard([&] { *c = handle(as<TableData>(h).cfg); }); }     \
    API void* PREFIX##SetIds(void* h, void* p) { return guard([&] { as<TableData>(h).ids.set(p); }); }                        \
    API void* PREFIX##SetConnectivityTable(void* h, void* p) { return guard([&] { as<TableData>(h).conn.set(p); }); }
TABLE_DATA(RomEdgeData)
TABLE_DATA(RomFaceData)
TABLE_DATA(RomStdElementData)
TABLE_DATA(RomPolygonData)
TABLE_DATA(RomPolyhedronData)
API void* RomFaceDataSetConnectivityToElement(void* h, void* p) { return guard([&] { as<TableData>(h).f2e.set(p); }); }
API void* RomStdElementDataSetTypes(void* h, void* p) { return guard([&] { as<TableData>(h).types.set(p); }); }

API void* RomElementDataGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(as<ElementData>(h).cfg); }); }
API void* RomElementDataGetMutableStdElementData(void* h, void** u) {
    return guard([&] {
        *u = handle(as<ElementData>(h).std.get());
        if (!*u) fail("The element data has no standard elements.");
    });
}
API void* RomElementDataGetMutableUserElementData(void* h, void** u) {
    return guard([&] {
        *u = handle(as<ElementData>(h).user.get());
        if (!*u) fail("The element data has no user elements.");
    });
}
API void* RomUserElementDataGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(as<UserElementData>(h).cfg); }); }
API void* RomUserElementDataGetMutablePolygonData(void* h, void** u) {
    return guard([&] {
        *u = handle(as<UserElementData>(h).polygon.get());
        if (!*u) fail("The user element data has no polygons.");
    });
}
API void* RomUserElementDataGetMutablePolyhedronData(void* h, void** u) {
    return guard([&] {
        *u = handle(as<UserElementData>(h).polyhedron.get());
        if (!*u) fail("The user element data has no polyhedra.");
    });
}

API void* RomSupportDataGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(as<SupportData>(h).cfg); }); }
API void* RomSupportDataSetEntities(void* h, void* p) { return guard([&] { as<SupportData>(h).entities.set(p); }); }
