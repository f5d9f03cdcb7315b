// Stand-in for the maker's native ROM library (Rom.Api): ROM projects with a plain linear model,
// parametric space, points, field evaluation, snapshots, snapshot cache, statistics and the project
// build configuration, in the stand-in's own text formats (README.md beside this file).
#include <cmath>
#include <cstring>
#include <filesystem>
#include <map>

#include "RomApi.h"

using namespace rom;

namespace {

struct Point : Obj {
    std::map<std::string, double> values;
    void write(std::ostream& os) const {
        os << values.size() << ' ';
        for (auto& [id, v] : values) q(os, id) << v << ' ';
    }
    void read(Reader& r) {
        values.clear();
        for (size_t n = r.num<size_t>(); n > 0; n--) {
            std::string id = r.str();
            values[id] = r.num<double>();
        }
    }
};

struct ParameterCfg : Obj {
    std::string caption, quantity, unit;
    double min = 0, max = 0, def = 0;
    double evaluable() const { return std::min(std::max(def, min), max); }
    void check() const override {
        if (min > max) fail("Parameter '" + solverId + "' has a minimum above its maximum.");
    }
};

struct Parameter : Obj {
    ParameterCfg cfg;
};

struct ParametricSpace : Container {
    std::vector<std::unique_ptr<Parameter>> params;
    Container cfg;
    Point point;
    ParametricSpace() {
        bindItems(*this, params);
        cfg.items = [this] {
            std::vector<Obj*> r;
            for (auto& p : params) r.push_back(&p->cfg);
            return r;
        };
    }
    double value(const Point& pt, const Parameter& p) const {
        auto v = pt.values.find(p.cfg.solverId);
        return v != pt.values.end() ? v->second : p.cfg.evaluable();
    }
};

struct ComponentCfg : Obj {
    std::string caption;
};

struct SolverIdentifier : Obj {};

struct FieldCfg : Obj {
    std::string caption, quantity, unit;
    std::vector<std::unique_ptr<ComponentCfg>> comps;
    std::vector<std::unique_ptr<SolverIdentifier>> supports;
    Container compsC, supportsC;
    FieldCfg() {
        bindItems(compsC, comps);
        bindItems(supportsC, supports);
    }
    bool livesOn(const std::string& support) const {
        for (auto& s : supports)
            if (s->solverId == support) return true;
        return false;
    }
};

struct Field : Obj {
    FieldCfg cfg;
    const ParametricSpace* space = nullptr;
    // Per component and support: for each entity a base value, then one coefficient a parameter.
    std::map<std::pair<std::string, std::string>, std::vector<double>> model;

    std::vector<double> values(const std::string& comp, const SupportData& support, const Point& pt) const {
        bool known = false;
        for (auto& c : cfg.comps) known = known || c->solverId == comp;
        if (!known) fail("Field '" + cfg.solverId + "' has no component '" + comp + "'.");
        if (!cfg.livesOn(support.cfg->solverId)) fail("Field '" + cfg.solverId + "' does not live on support '" + support.cfg->solverId + "'.");
        auto& coefs = model.at({comp, support.cfg->solverId});
        size_t stride = space->params.size() + 1;
        std::vector<double> r(support.entities.n);
        for (size_t e = 0; e < r.size(); e++) {
            r[e] = coefs[e * stride];
            for (size_t p = 0; p < space->params.size(); p++) r[e] += coefs[e * stride + p + 1] * space->value(pt, *space->params[p]);
        }
        return r;
    }
    std::vector<double> magnitude(const SupportData& support, const Point& pt) const {
        std::vector<double> r(support.entities.n);
        for (auto& c : cfg.comps) {
            auto v = values(c->solverId, support, pt);
            for (size_t e = 0; e < r.size(); e++) r[e] += v[e] * v[e];
        }
        for (auto& x : r) x = std::sqrt(x);
        return r;
    }
};

struct EvaluationData : Obj {
    SupportData* support = nullptr;
    Table<double> result;
    bool evaluated = false;
    std::map<int32_t, double> scalars;
    void take(const std::vector<double>& v) {
        for (size_t i = 0; i < v.size(); i++) result[i] = v[i];
        evaluated = true;
        scalars.clear();
    }
};

struct ConfigurationText : Obj {
    std::string text;
};

const char* TYPE_NAMES[] = {"Unknown", "Node", "Element", "Face", "Edge"};

int32_t typeOf(const std::string& name) {
    for (int32_t i = 0; i < 5; i++)
        if (name == TYPE_NAMES[i]) return i;
    fail("Unknown support entity type '" + name + "'.");
    return 0;
}

// Values of components on supports, by entity id.
struct ComponentData : Obj {
    std::string comp, support;
    uint32_t expected = 0;
    std::vector<std::pair<uint32_t, double>> values;
    std::map<uint32_t, double> byId;
    void add(uint32_t id, double v) {
        if (byId.count(id)) fail("Entity " + std::to_string(id) + " already has a value.");
        if (values.size() >= expected) fail("Component '" + comp + "' already has its " + std::to_string(expected) + " values.");
        values.emplace_back(id, v);
        byId[id] = v;
    }
    double at(uint32_t id) const {
        auto v = byId.find(id);
        if (v == byId.end()) fail("Entity " + std::to_string(id) + " has no value for component '" + comp + "'.");
        return v->second;
    }
};

struct SnapshotCfg : Obj {
    std::vector<std::tuple<std::string, std::string, uint32_t>> entries;
};

struct Snapshot : Obj, Persistable {
    SnapshotCfg cfg;
    std::vector<std::unique_ptr<ComponentData>> datas;

    ComponentData& add(const std::string& comp, const std::string& support, uint32_t expected) {
        cfg.entries.emplace_back(comp, support, expected);
        datas.push_back(std::make_unique<ComponentData>());
        auto& d = *datas.back();
        d.comp = comp;
        d.support = support;
        d.expected = expected;
        return d;
    }
    void initialize(const SnapshotCfg& other) {
        auto entries = other.entries;
        cfg.entries.clear();
        datas.clear();
        for (auto& [c, s, n] : entries) add(c, s, n);
    }
    ComponentData& find(const std::string& comp, const std::string& support) const {
        for (auto& d : datas)
            if (d->comp == comp && d->support == support) return *d;
        fail("The snapshot has no component '" + comp + "' on support '" + support + "'.");
        throw;
    }
    void write(std::ostream& os) const override {
        os << "romsnapshot " << datas.size() << '\n';
        for (auto& d : datas) {
            q(q(os, d->comp), d->support) << d->expected << ' ' << d->values.size() << '\n';
            for (auto& [id, v] : d->values) os << id << ' ' << v << ' ';
            os << '\n';
        }
    }
    void read(std::istream& is, const std::string&) override {
        Reader r(is);
        r.expect("romsnapshot");
        cfg.entries.clear();
        datas.clear();
        for (size_t n = r.num<size_t>(); n > 0; n--) {
            std::string comp = r.str(), support = r.str();
            auto& d = add(comp, support, r.num<uint32_t>());
            for (size_t k = r.num<size_t>(); k > 0; k--) {
                uint32_t id = r.num<uint32_t>();
                d.add(id, r.num<double>());
            }
        }
    }
};

std::unique_ptr<Snapshot> readSnapshot(const std::string& path);

struct Project : Obj, Persistable {
    std::string path, caption, mesh;
    ParametricSpace space;
    std::vector<std::unique_ptr<SupportData>> supports;
    std::vector<std::unique_ptr<Field>> fields;
    std::map<std::string, std::unique_ptr<EvaluationData>> evaluations;
    Container fieldsC, usedSupportsC;
    ConfigurationText cfg;

    Project() {
        bindItems(fieldsC, fields);
        usedSupportsC.items = [this] {
            std::vector<Obj*> r;
            for (auto& s : supports)
                for (auto& f : fields)
                    if (f->cfg.livesOn(s->cfg->solverId)) { r.push_back(s->cfg); break; }
            return r;
        };
    }
    SupportData& support(const std::string& id) const {
        for (auto& s : supports)
            if (s->cfg->solverId == id) return *s;
        fail("The project has no support '" + id + "'.");
        throw;
    }
    std::unique_ptr<Snapshot> evaluate(const Point& pt) const {
        auto snap = std::make_unique<Snapshot>();
        for (auto& f : fields) {
            if (!f->cfg.enabled) continue;
            for (auto& c : f->cfg.comps)
                for (auto& sid : f->cfg.supports) {
                    auto& s = support(sid->solverId);
                    auto v = f->values(c->solverId, s, pt);
                    auto& d = snap->add(c->solverId, sid->solverId, s.entities.n);
                    for (size_t e = 0; e < v.size(); e++) d.add(s.entities[e], v[e]);
                }
        }
        return snap;
    }
    const Field& fieldOf(const std::string& comp) const {
        for (auto& f : fields)
            for (auto& c : f->cfg.comps)
                if (c->solverId == comp) return *f;
        fail("No field has component '" + comp + "'.");
        throw;
    }
    void write(std::ostream& os) const override {
        os << "romproject\ncaption ";
        q(os, caption) << "\nmesh ";
        q(os, mesh) << '\n';
        for (auto& p : space.params) {
            os << "parameter ";
            q(q(q(q(os, p->cfg.solverId), p->cfg.caption), p->cfg.quantity), p->cfg.unit) << p->cfg.min << ' ' << p->cfg.max << ' ' << p->cfg.def << '\n';
        }
        for (auto& s : supports) {
            q(os << "support ", s->cfg->solverId) << TYPE_NAMES[s->cfg->type] << ' ' << s->entities.n << ' ';
            writeTable(os, s->entities);
        }
        for (auto& f : fields) {
            os << "field ";
            q(q(q(q(os, f->cfg.solverId), f->cfg.caption), f->cfg.quantity), f->cfg.unit) << f->cfg.supports.size() << ' ';
            for (auto& s : f->cfg.supports) q(os, s->solverId);
            os << f->cfg.comps.size() << ' ';
            for (auto& c : f->cfg.comps) q(q(os, c->solverId), c->caption);
            os << '\n';
            for (auto& [key, coefs] : f->model) {
                os << "model ";
                q(q(q(os, f->cfg.solverId), key.first), key.second) << '\n';
                for (double v : coefs) os << v << ' ';
                os << '\n';
            }
        }
    }
    void read(std::istream& is, const std::string& file) override {
        Reader r(is);
        r.expect("romproject");
        path = file;
        std::string word;
        while (is >> word) {
            if (word == "caption") caption = r.str();
            else if (word == "mesh") mesh = r.str();
            else if (word == "parameter") {
                space.params.push_back(std::make_unique<Parameter>());
                auto& c = space.params.back()->cfg;
                space.params.back()->solverId = c.solverId = r.str();
                c.caption = r.str();
                c.quantity = r.str();
                c.unit = r.str();
                c.min = r.num<double>();
                c.max = r.num<double>();
                c.def = r.num<double>();
            } else if (word == "support") {
                supports.push_back(std::make_unique<SupportData>());
                auto& s = *supports.back();
                s.own = std::make_unique<SupportCfg>();
                s.cfg = s.own.get();
                s.solverId = s.cfg->solverId = r.str();
                s.cfg->type = typeOf(r.tok());
                s.cfg->count = r.num<uint32_t>();
                s.entities.size(s.cfg->count);
                readTable(r, s.entities);
            } else if (word == "field") {
                fields.push_back(std::make_unique<Field>());
                auto& f = *fields.back();
                f.space = &space;
                f.solverId = f.cfg.solverId = r.str();
                f.cfg.caption = r.str();
                f.cfg.quantity = r.str();
                f.cfg.unit = r.str();
                for (size_t n = r.num<size_t>(); n > 0; n--) {
                    f.cfg.supports.push_back(std::make_unique<SolverIdentifier>());
                    f.cfg.supports.back()->solverId = support(r.str()).cfg->solverId;
                }
                for (size_t n = r.num<size_t>(); n > 0; n--) {
                    f.cfg.comps.push_back(std::make_unique<ComponentCfg>());
                    f.cfg.comps.back()->solverId = r.str();
                    f.cfg.comps.back()->caption = r.str();
                }
                for (auto& c : f.cfg.comps)
                    for (auto& s : f.cfg.supports)
                        f.model[{c->solverId, s->solverId}].assign(support(s->solverId).entities.n * (space.params.size() + 1), 0.0);
            } else if (word == "model") {
                std::string fieldId = r.str(), comp = r.str(), sup = r.str();
                Field* f = nullptr;
                for (auto& g : fields)
                    if (g->cfg.solverId == fieldId) f = g.get();
                if (!f || !f->model.count({comp, sup})) fail("Model of unknown field, component or support: '" + fieldId + "', '" + comp + "', '" + sup + "'.");
                for (auto& v : f->model[{comp, sup}]) v = r.num<double>();
            } else fail("Unknown project file entry '" + word + "'.");
        }
    }
};

std::unique_ptr<Snapshot> readSnapshot(const std::string& path) {
    auto s = std::make_unique<Snapshot>();
    auto in = openIn(path);
    s->read(in, path);
    return s;
}

struct CacheEntry : Obj {
    Point in;
    std::unique_ptr<Point> out;
    std::string file;
};

struct SnapshotCache : Obj, Persistable {
    std::vector<std::unique_ptr<CacheEntry>> entries;
    Container entriesC;
    SnapshotCache() { bindItems(entriesC, entries); }
    CacheEntry* find(const Point& p) const {
        for (auto& e : entries)
            if (e->in.values == p.values) return e.get();
        return nullptr;
    }
    void write(std::ostream& os) const override {
        os << "romsnapshotcache " << entries.size() << '\n';
        for (auto& e : entries) {
            q(os, e->file);
            e->in.write(os);
            if (e->out) e->out->write(os);
            else os << -1;
            os << '\n';
        }
    }
    void read(std::istream& is, const std::string&) override {
        Reader r(is);
        r.expect("romsnapshotcache");
        entries.clear();
        for (size_t n = r.num<size_t>(); n > 0; n--) {
            entries.push_back(std::make_unique<CacheEntry>());
            auto& e = *entries.back();
            e.file = r.str();
            e.in.read(r);
            std::streampos at = is.tellg();
            if (r.num<long>() < 0) continue;
            is.seekg(at);
            e.out = std::make_unique<Point>();
            e.out->read(r);
        }
    }
};

struct ProjectBldCfg : Obj, Persistable {
    ConfigurationText project, romBld;
    std::string file;
    void write(std::ostream& os) const override {
        os << "romprojectbldcfg ";
        q(q(os, file), project.text) << '\n';
    }
    void read(std::istream& is, const std::string&) override {
        Reader r(is);
        r.expect("romprojectbldcfg");
        file = r.str();
        project.text = r.str();
    }
};

std::string json(const std::map<std::string, std::pair<double, std::pair<double, size_t>>>& stats) {
    std::ostringstream os;
    os << std::setprecision(17) << '{';
    const char* sep = "";
    for (auto& [field, s] : stats) {
        os << sep << '"' << field << "\":{\"maxAbsoluteError\":" << s.first
           << ",\"rootMeanSquareError\":" << (s.second.second ? std::sqrt(s.second.first / s.second.second) : 0.0) << '}';
        sep = ",";
    }
    return os.str() + '}';
}

char* copyString(const std::string& s) {
    char* r = new char[s.size() + 1];
    std::memcpy(r, s.c_str(), s.size() + 1);
    return r;
}

}  // namespace

// Factory
API void* RomFactoryCreateProject(void** u) { return guard([&] { *u = handle(new Project()); }); }
API void* RomFactoryCreateSnapshot(void** u) { return guard([&] { *u = handle(new Snapshot()); }); }
API void* RomFactoryCreateSnapshotCache(void** u) { return guard([&] { *u = handle(new SnapshotCache()); }); }
API void* RomFactoryCreateUserPoint(void** u) { return guard([&] { *u = handle(new Point()); }); }
API void* RomFactoryCreateProjectBldConfiguration(void** u) { return guard([&] { *u = handle(new ProjectBldCfg()); }); }

// Project
API void* RomProjectComparison(void* a, void* b, int32_t* result) {
    return guard([&] { *result = text(as<Project>(a)) == text(as<Project>(b)); });
}
API void* RomProjectGetConfiguration(void* h, void** c) {
    return guard([&] {
        auto& p = as<Project>(h);
        p.cfg.text = text(p);
        *c = handle(&p.cfg);
    });
}
API void* RomProjectGetFields(void* h, void** c) { return guard([&] { *c = handle(&as<Project>(h).fieldsC); }); }
API const char* RomProjectGetMeshFile(void* h) { return as<Project>(h).mesh.c_str(); }
API const char* RomProjectGetProjectFilePath(void* h) { return as<Project>(h).path.c_str(); }
API void* RomProjectGetParametricSpace(void* h, void** s) { return guard([&] { *s = handle(&as<Project>(h).space); }); }
API void* RomProjectGetSupportData(void* h, const char* id, void** s) { return guard([&] { *s = handle(&as<Project>(h).support(id)); }); }
API void* RomProjectGetUniqueSupportCfgs(void* h, void** c) { return guard([&] { *c = handle(&as<Project>(h).usedSupportsC); }); }
API void* RomProjectGetEvaluationData(void* h, const char* id, void** d) {
    return guard([&] {
        auto& p = as<Project>(h);
        auto& e = p.evaluations[id];
        if (!e) {
            auto& s = p.support(id);
            e = std::make_unique<EvaluationData>();
            e->support = &s;
            e->result.size(s.entities.n);
        }
        *d = handle(e.get());
    });
}
API void* RomProjectEvaluateWholeProject(void* h, void* pt, const char* file) {
    return guard([&] { writeFile(file, text(*as<Project>(h).evaluate(as<Point>(pt)))); });
}
API void* RomProjectEvaluateWholeProjectPredictionError(void* h, void* pt, const char* reference, const char* output) {
    return guard([&] {
        auto prediction = as<Project>(h).evaluate(as<Point>(pt)), ref = readSnapshot(reference);
        Snapshot error;
        for (auto& d : prediction->datas) {
            auto& r = ref->find(d->comp, d->support);
            auto& e = error.add(d->comp, d->support, d->expected);
            for (auto& [id, v] : d->values) e.add(id, v - r.at(id));
        }
        writeFile(output, text(error));
    });
}
API void* RomProjectComputeAndWriteStatistics(void* h, void* cache, const char* directory, char** jsonOut) {
    return guard([&] {
        auto& p = as<Project>(h);
        using Stats = std::map<std::string, std::pair<double, std::pair<double, size_t>>>;
        Stats overall;
        std::string entries;
        for (auto& entry : as<SnapshotCache>(cache).entries) {
            auto file = std::filesystem::path(directory) / std::filesystem::path(entry->file).filename();
            auto prediction = p.evaluate(entry->in), ref = readSnapshot(file.string());
            Stats stats;
            for (auto& d : prediction->datas) {
                auto& r = ref->find(d->comp, d->support);
                const std::string& field = p.fieldOf(d->comp).cfg.solverId;
                for (auto& [id, v] : d->values) {
                    double err = std::fabs(v - r.at(id));
                    for (Stats* s : {&stats, &overall}) {
                        auto& f = (*s)[field];
                        f.first = std::max(f.first, err);
                        f.second.first += err * err;
                        f.second.second++;
                    }
                }
            }
            std::ostringstream os;
            os << (entries.empty() ? "" : ",") << "{\"snapshotFile\":" << std::quoted(entry->file) << ",\"fields\":" << json(stats) << '}';
            entries += os.str();
        }
        std::string result = "{\"entries\":[" + entries + "],\"overall\":" + json(overall) + "}";
        writeFile((std::filesystem::path(directory) / "statistics.json").string(), result);
        *jsonOut = copyString(result);
    });
}
API void* RomStashableStash(void* h, int32_t* freed) { return guard([&] { as<Obj>(h); *freed = 1; }); }
API int32_t RomFieldTryClearMemory(void* h) { return h != nullptr; }
API const char* RomSolverIdentifierGetId(void* h) { return as<SolverIdentifier>(h).solverId.c_str(); }

// Parametric space, parameters and points
API void* RomParametricSpaceGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(&as<ParametricSpace>(h).cfg); }); }
API void* RomParametricSpaceGetCurrentEvaluablePoint(void* h, void** p) { return guard([&] { *p = handle(&as<ParametricSpace>(h).point); }); }
API int32_t RomParametricSpaceTryGetParameter(void* h, const char* id, void** p) {
    *p = nullptr;
    for (auto& param : as<ParametricSpace>(h).params)
        if (param->cfg.solverId == id) *p = handle(param.get());
    return *p != nullptr;
}
API void* RomParameterGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(&as<Parameter>(h).cfg); }); }

#define PARAMETER_STRING(NAME, MEMBER)                                                                              \
    API const char* RomParameterCfgGet##NAME(void* h) { return as<ParameterCfg>(h).MEMBER.c_str(); }                 \
    API void* RomParameterCfgSet##NAME(void* h, const char* s) { return guard([&] { as<ParameterCfg>(h).MEMBER = s; }); }
#define PARAMETER_VALUE(NAME, MEMBER)                                                                               \
    API void* RomParameterCfgGet##NAME(void* h, double* v) { return guard([&] { *v = as<ParameterCfg>(h).MEMBER; }); } \
    API void* RomParameterCfgSet##NAME(void* h, double v) { return guard([&] { as<ParameterCfg>(h).MEMBER = v; }); }
PARAMETER_STRING(Caption, caption)
PARAMETER_STRING(Quantity, quantity)
PARAMETER_STRING(Unit, unit)
PARAMETER_VALUE(MinValue, min)
PARAMETER_VALUE(MaxValue, max)
PARAMETER_VALUE(DefaultValue, def)
API void* RomParameterCfgGetDefaultEvaluableValue(void* h, double* v) { return guard([&] { *v = as<ParameterCfg>(h).evaluable(); }); }
API void* RomParameterCfgValueBelongsToParameterDomain(void* h, double v, int32_t* in) {
    return guard([&] { auto& c = as<ParameterCfg>(h); *in = c.min <= v && v <= c.max; });
}

API void* RomPointClear(void* h) { return guard([&] { as<Point>(h).values.clear(); }); }
API void* RomPointCopyTo(void* from, void* to) { return guard([&] { as<Point>(to).values = as<Point>(from).values; }); }
API void* RomPointEquals(void* a, void* b, int32_t* eq) { return guard([&] { *eq = as<Point>(a).values == as<Point>(b).values; }); }
API void* RomPointSetValue(void* h, const char* id, double v) { return guard([&] { as<Point>(h).values[id] = v; }); }
API void* RomPointHasValue(void* h, const char* id, int32_t* has) { return guard([&] { *has = as<Point>(h).values.count(id) > 0; }); }
API void* RomPointGetValue(void* h, const char* id, double* v) {
    return guard([&] {
        auto& values = as<Point>(h).values;
        if (!values.count(id)) fail(std::string("The point has no value for parameter '") + id + "'.");
        *v = values.at(id);
    });
}
API int32_t RomPointTryGetValue(void* h, const char* id, double* v) {
    auto& values = as<Point>(h).values;
    *v = values.count(id) ? values.at(id) : 0.0;
    return values.count(id) > 0;
}

// Fields and evaluation
API void* RomFieldGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(&as<Field>(h).cfg); }); }
API void* RomFieldEvaluate(void* h, void* pt, const char* comp, void* data) {
    return guard([&] {
        auto& d = as<EvaluationData>(data);
        d.take(as<Field>(h).values(comp, *d.support, as<Point>(pt)));
    });
}
API void* RomFieldEvaluateMagnitude(void* h, void* pt, void* data) {
    return guard([&] {
        auto& d = as<EvaluationData>(data);
        d.take(as<Field>(h).magnitude(*d.support, as<Point>(pt)));
    });
}
API void* RomFieldCfgAddComponent(void* h, void** u) {
    return guard([&] {
        auto& f = as<FieldCfg>(h);
        f.comps.push_back(std::make_unique<ComponentCfg>());
        *u = handle(f.comps.back().get());
    });
}
API void* RomFieldCfgAddSupport(void* h, const char* id) {
    return guard([&] {
        auto& f = as<FieldCfg>(h);
        f.supports.push_back(std::make_unique<SolverIdentifier>());
        f.supports.back()->solverId = id;
    });
}
API void* RomFieldCfgGetComponentCfgs(void* h, void** c) { return guard([&] { *c = handle(&as<FieldCfg>(h).compsC); }); }
API void* RomFieldCfgGetSupportCfgIds(void* h, void** c) { return guard([&] { *c = handle(&as<FieldCfg>(h).supportsC); }); }
#define FIELD_STRING(NAME, MEMBER)                                                                              \
    API const char* RomFieldCfgGet##NAME(void* h) { return as<FieldCfg>(h).MEMBER.c_str(); }                     \
    API void* RomFieldCfgSet##NAME(void* h, const char* s) { return guard([&] { as<FieldCfg>(h).MEMBER = s; }); }
FIELD_STRING(Caption, caption)
FIELD_STRING(Quantity, quantity)
FIELD_STRING(Unit, unit)
API const char* RomComponentCfgGetCaption(void* h) { return as<ComponentCfg>(h).caption.c_str(); }
API void* RomComponentCfgSetCaption(void* h, const char* s) { return guard([&] { as<ComponentCfg>(h).caption = s; }); }

API void* RomEvaluationDataGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(as<EvaluationData>(h).support->cfg); }); }
API const char* RomEvaluationDataGetSupportId(void* h) { return as<EvaluationData>(h).support->cfg->solverId.c_str(); }
API void* RomEvaluationDataGetResultSize(void* h, uint32_t* n) { return guard([&] { *n = as<EvaluationData>(h).result.n; }); }
API void* RomEvaluationDataSetResultTable(void* h, void* p) { return guard([&] { as<EvaluationData>(h).result.set(p); }); }
API void* RomEvaluationDataClearScalarValues(void* h) { return guard([&] { as<EvaluationData>(h).scalars.clear(); }); }
API void* RomEvaluationDataComputeScalarValues(void* h, int32_t flags) {
    return guard([&] {
        auto& d = as<EvaluationData>(h);
        if (!d.evaluated) fail("Nothing was evaluated into this evaluation data.");
        double mn = INFINITY, mx = -INFINITY, sum = 0;
        for (size_t i = 0; i < d.result.n; i++) {
            mn = std::min(mn, d.result[i]);
            mx = std::max(mx, d.result[i]);
            sum += d.result[i];
        }
        double values[] = {mn, mx, d.result.n ? sum / d.result.n : 0.0};
        for (int bit = 0; bit < 3; bit++)
            if (flags & (1 << bit)) d.scalars[1 << bit] = values[bit];
    });
}
API void* RomEvaluationDataGetScalarValue(void* h, int32_t flag, double* v) {
    return guard([&] {
        auto& s = as<EvaluationData>(h).scalars;
        if (!s.count(flag)) fail("Scalar value " + std::to_string(flag) + " was not computed.");
        *v = s.at(flag);
    });
}

// Snapshots
API void* RomSnapshotInitialize(void* h, void* cfg) { return guard([&] { as<Snapshot>(h).initialize(as<SnapshotCfg>(cfg)); }); }
API void* RomSnapshotGetConfiguration(void* h, void** c) { return guard([&] { *c = handle(&as<Snapshot>(h).cfg); }); }
API void* RomSnapshotIsFilled(void* h, int32_t* filled) {
    return guard([&] {
        *filled = 1;
        for (auto& d : as<Snapshot>(h).datas) *filled = *filled && d->values.size() == d->expected;
    });
}
API void* RomSnapshotGetComponentData(void* h, const char* comp, const char* support, void** d) {
    return guard([&] { *d = handle(&as<Snapshot>(h).find(comp, support)); });
}
API void* RomSnapshotComponentDataClearMemory(void* h) {
    return guard([&] {
        as<ComponentData>(h).values.clear();
        as<ComponentData>(h).byId.clear();
    });
}
API const char* RomSnapshotComponentDataGetComponentId(void* h) { return as<ComponentData>(h).comp.c_str(); }
API const char* RomSnapshotComponentDataGetSupportId(void* h) { return as<ComponentData>(h).support.c_str(); }
API void* RomSnapshotComponentDataGetExpectedEntityValueCount(void* h, uint32_t* n) { return guard([&] { *n = as<ComponentData>(h).expected; }); }
API void* RomSnapshotComponentDataGetAssignedEntityValueCount(void* h, uint32_t* n) { return guard([&] { *n = as<ComponentData>(h).values.size(); }); }
API void* RomSnapshotComponentDataAddValue(void* h, uint32_t id, double v) { return guard([&] { as<ComponentData>(h).add(id, v); }); }
API void* RomSnapshotComponentDataGetValueByEntityId(void* h, uint32_t id, double* v) { return guard([&] { *v = as<ComponentData>(h).at(id); }); }
API void* RomSnapshotComponentDataGetValue(void* h, uint32_t index, uint32_t* id, double* v) {
    return guard([&] {
        auto& d = as<ComponentData>(h);
        if (index >= d.values.size()) fail("Value index " + std::to_string(index) + " is past the " + std::to_string(d.values.size()) + " assigned values.");
        *id = d.values[index].first;
        *v = d.values[index].second;
    });
}

// Snapshot cache
API void* RomSnapshotCacheEntryGetInputPoint(void* h, void** p) { return guard([&] { *p = handle(&as<CacheEntry>(h).in); }); }
API void* RomSnapshotCacheEntryGetOutputPoint(void* h, void** p) { return guard([&] { *p = handle(as<CacheEntry>(h).out.get()); }); }
API const char* RomSnaspshotCacheEntryGetSnapshotFile(void* h) { return as<CacheEntry>(h).file.c_str(); }
API void* RomSnapshotCacheClear(void* h) { return guard([&] { as<SnapshotCache>(h).entries.clear(); }); }
API void* RomSnapshotCacheGetEntries(void* h, void** c) { return guard([&] { *c = handle(&as<SnapshotCache>(h).entriesC); }); }
API void* RomSnapshotCachePull(void* h, void* pt, void** e) { return guard([&] { *e = handle(as<SnapshotCache>(h).find(as<Point>(pt))); }); }
API void* RomSnapshotCachePush(void* h, void* in, void* out, const char* file, int32_t* pushed) {
    return guard([&] {
        auto& c = as<SnapshotCache>(h);
        *pushed = c.find(as<Point>(in)) == nullptr;
        if (!*pushed) return;
        c.entries.push_back(std::make_unique<CacheEntry>());
        auto& e = *c.entries.back();
        e.in.values = as<Point>(in).values;
        if (out) (e.out = std::make_unique<Point>())->values = as<Point>(out).values;
        e.file = file;
    });
}
API void* RomSnapshotCacheUpdate(void* h, void* in, void* out, const char* file, int32_t* updated) {
    return guard([&] {
        CacheEntry* e = as<SnapshotCache>(h).find(as<Point>(in));
        *updated = e != nullptr;
        if (!e) return;
        e->out.reset();
        if (out) (e->out = std::make_unique<Point>())->values = as<Point>(out).values;
        e->file = file;
    });
}
API void* RomSnapshotCacheRemoveParameter(void* h, const char* id) {
    return guard([&] {
        for (auto& e : as<SnapshotCache>(h).entries) {
            e->in.values.erase(id);
            if (e->out) e->out->values.erase(id);
        }
    });
}
API void* RomSnapshotCacheRemoveEntriesWithSnapshot(void* h, const char* file, uint32_t* removed) {
    return guard([&] {
        auto& entries = as<SnapshotCache>(h).entries;
        size_t before = entries.size();
        entries.erase(std::remove_if(entries.begin(), entries.end(), [&](auto& e) { return e->file == file; }), entries.end());
        *removed = before - entries.size();
    });
}

// Project build configuration
API void* RomProjectBldCfgGetProjectCfg(void* h, void** c) { return guard([&] { *c = handle(&as<ProjectBldCfg>(h).project); }); }
API void* RomProjectBldCfgSetProjectCfg(void* h, void* c) { return guard([&] { as<ProjectBldCfg>(h).project.text = as<ConfigurationText>(c).text; }); }
API void* RomProjectBldCfgGetRomBldCfg(void* h, void** c) { return guard([&] { *c = handle(&as<ProjectBldCfg>(h).romBld); }); }
API const char* RomProjectBldCfgGetProjectFilePath(void* h) { return as<ProjectBldCfg>(h).file.c_str(); }
API void* RomProjectBldCfgSetProjectFilePath(void* h, const char* s) { return guard([&] { as<ProjectBldCfg>(h).file = s; }); }
