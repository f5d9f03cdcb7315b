// Stand-in for the maker's native ROM library (Rom.Api): the ROM archive, one file of the stand-in's
// own format holding files by role (README.md beside this file).
#include <filesystem>
#include <map>
#include <random>

#include "RomApi.h"

using namespace rom;
namespace fs = std::filesystem;

namespace {

struct ArchiveEntry : Obj {
    std::string name, ext, content, extracted;
    fs::path folder;
};

const char* const ROLES[] = {"project", "mesh", "license", "view", "windowsapi", "linuxapi", "solver"};

struct Archive : Obj {
    std::string path;
    fs::path temp;
    std::map<std::string, std::unique_ptr<ArchiveEntry>> single;  // every role but solver
    std::vector<std::unique_ptr<ArchiveEntry>> solvers;
    Container solversC;

    Archive() { bindItems(solversC, solvers); }
    ~Archive() override {
        std::error_code ec;
        if (!temp.empty()) fs::remove_all(temp, ec);
    }
    void open(const std::string& file) {
        if (temp.empty()) {
            temp = fs::temp_directory_path() / ("romarchive-" + std::to_string(std::random_device()()));
            fs::create_directories(temp);
        }
        path = file;
        single.clear();
        solvers.clear();
        if (!fs::exists(file)) return;
        auto in = openIn(file);
        Reader r(in);
        std::string magic;
        if (!(in >> magic) || magic != "romarchive") fail("'" + file + "' is not a ROM archive.");
        for (size_t n = r.num<size_t>(); n > 0; n--) {
            std::string role = r.tok();
            auto e = std::make_unique<ArchiveEntry>();
            e->name = r.str();
            e->folder = temp;
            e->content.resize(r.num<size_t>());
            in.get();
            if (!in.read(&e->content[0], e->content.size())) fail("Archive '" + file + "' is truncated.");
            (role == "solver" ? solvers.emplace_back() : single[role]) = std::move(e);
        }
    }
    void add(const std::string& role, const std::string& file) {
        if (path.empty()) fail("The archive is not open.");
        if (!fs::is_regular_file(file)) fail("File '" + file + "' does not exist.");
        auto e = std::make_unique<ArchiveEntry>();
        e->name = fs::path(file).filename().string();
        e->folder = temp;
        auto in = openIn(file);
        e->content.assign(std::istreambuf_iterator<char>(in), std::istreambuf_iterator<char>());
        (role == "solver" ? solvers.emplace_back() : single[role]) = std::move(e);
    }
    void close() {
        if (path.empty()) fail("The archive is not open.");
        std::ostringstream os;
        os << "romarchive " << single.size() + solvers.size() << '\n';
        auto put = [&](const std::string& role, const ArchiveEntry& e) {
            q(os << role << ' ', e.name) << e.content.size() << '\n' << e.content << '\n';
        };
        for (auto role : ROLES)
            if (single.count(role)) put(role, *single[role]);
        for (auto& e : solvers) put("solver", *e);
        writeFile(path, os.str());
        std::error_code ec;
        fs::remove_all(temp, ec);
        temp.clear();
        path.clear();
    }
    void* entry(const std::string& role) {
        auto e = single.find(role);
        return e == single.end() ? nullptr : handle(e->second.get());
    }
};

}  // namespace

API void* RomFactoryCreateArchive(void** u) { return guard([&] { *u = handle(new Archive()); }); }
API void* RomArchiveOpen(void* h, const char* file) { return guard([&] { as<Archive>(h).open(file); }); }
API void* RomArchiveClose(void* h) { return guard([&] { as<Archive>(h).close(); }); }
API void* RomArchiveAddRomFiles(void* h, const char* project, const char* mesh) {
    return guard([&] {
        as<Archive>(h).add("project", project);
        as<Archive>(h).add("mesh", mesh);
    });
}
API void* RomArchiveAddRomApiFiles(void* h, const char* windows, const char* linux) {
    return guard([&] {
        as<Archive>(h).add("windowsapi", windows);
        as<Archive>(h).add("linuxapi", linux);
    });
}
API void* RomArchiveAddSolverFile(void* h, const char* file) { return guard([&] { as<Archive>(h).add("solver", file); }); }
API void* RomArchiveAddLicenseFile(void* h, const char* file) { return guard([&] { as<Archive>(h).add("license", file); }); }
API void* RomArchiveAddDefaultView(void* h, const char* file) { return guard([&] { as<Archive>(h).add("view", file); }); }
API void* RomArchiveGetProjectFile(void* h, void** e) { return guard([&] { *e = as<Archive>(h).entry("project"); }); }
API void* RomArchiveGetMeshFile(void* h, void** e) { return guard([&] { *e = as<Archive>(h).entry("mesh"); }); }
API void* RomArchiveGetLicenseFile(void* h, void** e) { return guard([&] { *e = as<Archive>(h).entry("license"); }); }
API void* RomArchiveGetDefaultView(void* h, void** e) { return guard([&] { *e = as<Archive>(h).entry("view"); }); }
API void* RomArchiveGetSolverFiles(void* h, void** c) { return guard([&] { *c = handle(&as<Archive>(h).solversC); }); }

API const char* RomArchiveEntryGetFileName(void* h) { return as<ArchiveEntry>(h).name.c_str(); }
API const char* RomArchiveEntryGetFileExtension(void* h) {
    auto& e = as<ArchiveEntry>(h);
    e.ext = fs::path(e.name).extension().string();
    return e.ext.c_str();
}
API void* RomArchiveEntryExtract(void* h, const char* destination, const char* fileName, const char** extracted) {
    return guard([&] {
        auto& e = as<ArchiveEntry>(h);
        fs::path folder = destination && *destination ? fs::path(destination) : e.folder;
        fs::create_directories(folder);
        e.extracted = (folder / (fileName && *fileName ? fileName : e.name)).string();
        writeFile(e.extracted, e.content);
        *extracted = e.extracted.c_str();
    });
}
